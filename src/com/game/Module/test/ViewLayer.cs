namespace com.game.module.test
{
    /// <summary>
    /// The layer a view opens in, lowest first. NoneLayer means the view sits inside another view,
    /// whose gameObject the parent assigns.
    /// </summary>
    public enum ViewLayer
    {
        NoneLayer,
        LowLayer,
        LowMiddleLayer,
        MiddleLayer,
        HighLayer,
        TopLayer,
        TopUILabyer
    }
}
