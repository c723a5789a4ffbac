namespace com.game.module.chat
{
    /// <summary>
    /// A reply with no arguments, run when the player confirms a dialog (ConfirmQuitView's quit
    /// button).
    /// </summary>
    public delegate void Callback();
}
