namespace com.game.module.Guide
{
    public enum GuideScriptActionType
    {
        BTN, FUNCTION, WAIT, SAY, ISFORCE, STORY,
    }
}
