namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Chat channel, as the byte sent in request 10-1 and carried by every received chat line.
    /// GUILD is the same channel as Guild.
    /// </summary>
    public enum ChatType : byte
    {
        World = 1,
        Team = 2,
        Guild = 3,
        GUILD = 3,
        System = 4,
        Laba = 5,
        Near = 6,
        SiLiao = 7,
        RedPacket = 8,
        Marry = 10
    }
}
