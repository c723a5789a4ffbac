namespace com.game.utils
{
    /// <summary>
    /// Kinds of display that GameConfig.IsDisplayClose can hide.
    /// </summary>
    public enum DisplayCloseType
    {
        Title = 1,
        Wing = 2,
    }
}
