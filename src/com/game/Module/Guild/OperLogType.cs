namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Type number of a guild operation log entry as the server sends it.
    /// </summary>
    public enum OperLogType
    {
        TYPE_3 = 3,
        TYPE_6 = 6,
        TYPE_7 = 7,
        TYPE_9 = 9,
        TYPE_10 = 10,
        TYPE_11 = 11,
        TYPE_12 = 12,
        TYPE_14 = 14,
        TYPE_15 = 15,
        TYPE_16 = 16
    }
}
