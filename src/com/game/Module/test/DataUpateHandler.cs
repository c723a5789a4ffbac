namespace com.game.module.test
{
    /// <summary>
    /// Handler of a mode's dataUpdated event: sender is the mode, code says what changed.
    /// </summary>
    public delegate void DataUpateHandler(object sender, int code);

    /// <summary>
    /// Handler of a mode's dataUpdatedWithParam event; param carries the changed item.
    /// </summary>
    public delegate void DataUpateHandlerWithParam(object sender, int code, object param);
}
