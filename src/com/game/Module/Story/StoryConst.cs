namespace Com.Game.Module.Story
{
    public class StoryConst
    {
    }
}
