using com.game.module.test;
namespace Com.Game.Module.Story
{
    public class StoryActionMgr : Singleton<StoryActionMgr>
    {
    }
}
