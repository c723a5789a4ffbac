namespace com.game.module.main
{
    /// <summary>
    /// How the top-right function buttons are shown. MainTopRightView keeps one in a field but never
    /// reads or sets it, so no value is defined.
    /// </summary>
    public enum ShowType
    {
    }
}
