namespace Com.Game.Module.Activity
{
    /// <summary>
    /// State of one reward row. The server codes are 0 (not yet reachable), 1 (can be taken) and
    /// 2 (taken); OK and noGet are set by the client only (claimed, and not set yet).
    /// </summary>
    public enum StatusReward
    {
        NotToTime = 0,
        Get = 1,
        hadGet = 2,
        OK = 3,
        noGet = 4
    }
}
