namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Guild position numbers (1 leader, 2 vice, 3 elder, 4 member, 5 reserve); a sub-rank is the
    /// position times 10 plus its index.
    /// </summary>
    public enum GuildPosition
    {
        LEADER = 1,
        leader = 1,
        President = 1,
        VICE_PRESIDENT = 2,
        ELDERLY = 3,
        DEFAULT = 4,
        KEYER = 5
    }
}
