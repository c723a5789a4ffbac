namespace Com.Game.Module.Activity
{
    /// <summary>
    /// State of the account-binding reward as the server sends it; Not = not received yet.
    /// </summary>
    public enum BindAcountAwardType
    {
        Not = 0
    }
}
