namespace com.game.module.Guide
{
    public class GuideScriptEntry
    {
    }
}
