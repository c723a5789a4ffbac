namespace com.game.consts
{
    /// <summary>
    /// The project's layers by name: ToString() gives the name LayerMask.NameToLayer takes, so
    /// each member must match a layer name exactly, including case.
    /// </summary>
    public enum Layer
    {
        Viewport,
        TopUI,
    }
}
