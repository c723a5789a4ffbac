namespace com.game.module.test
{
    /// <summary>
    /// Window (function) ids a view returns as panelID; the values are the UIGuideConst ids of the
    /// same functions.
    /// </summary>
    public enum WindowType
    {
        Mysterious_Places = 514,    // UIGuideConst.UI_MYSTERIOUS_PLACES
    }
}
