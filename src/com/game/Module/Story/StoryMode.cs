using com.game.module.test;
namespace Com.Game.Module.Story
{
    public class StoryMode : BaseMode<StoryMode>
    {
    }
}
