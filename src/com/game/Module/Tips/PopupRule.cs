namespace Com.Game.Module.Tips
{
    /// <summary>
    /// How a tip is placed and closed relative to the item or click that opened it.
    /// </summary>
    public enum PopupRule
    {
        NONE,
        None,
        Default,
        A_AutoRule,
        A_ReleaseCloseRule,
        A_AlwaysHideBeforeRule,
        B_ManualRule,
        RATIONAL,
        SYS,
        TakeOffBtn,
        LeftBottomByItem,
        PopLeft,
        PopBoth,
        Position
    }
}
