namespace Com.Game.Module.Guild.GuildBoss
{
    /// <summary>
    /// State of a guild boss. The first three are the values GuildBossMode.state keeps after its
    /// swap of the server's 0 and 1; Die is a boss whose time window has passed today.
    /// </summary>
    public enum GuildBossState
    {
        Opening = 0,
        NotOpen = 1,
        OpeningDie = 2,
        Die = 3
    }
}
