namespace com.game.consts
{
    /// <summary>
    /// Panel (function) ids as an enum, the ids UIGuideConst opens them by: FAMILY_RANK is the
    /// clan war (UI_GUILD_WAR, the war tab of GuildView) and FAST_BUY the quick purchase
    /// (UI_FAST_BUY).
    /// </summary>
    public enum UIEnum
    {
        FAMILY_RANK = 75,
        FAST_BUY = 140
    }
}
