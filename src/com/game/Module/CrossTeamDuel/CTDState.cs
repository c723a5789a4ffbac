namespace Com.Game.Module.InterGroup
{
    /// <summary>
    /// State of the cross-server team duel (跨服组队竞技) in MultiDuelStateMsg_93_3.state: closed or
    /// open.
    /// </summary>
    public enum CTDState
    {
        CLOSE = 0,
        OPEN = 1
    }
}
