namespace Proto
{
    /// <summary>
    /// Guild war phase in GuildWarStateMsg_55_1.state: before the war, day 1 (sign-up), day 2
    /// (fight).
    /// </summary>
    public enum GuildWarState
    {
        PreReady = 0,
        Day1 = 1,
        Day2 = 2
    }
}
