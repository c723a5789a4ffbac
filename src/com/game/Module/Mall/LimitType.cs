namespace com.game.module.Mall
{
    /// <summary>
    /// Limit-goods page (the byte MallMode.limit is keyed by) of shops outside MallShopView's
    /// pages: GuildDePoints is the guild mall paid in guild contribution. Its number is one no
    /// MallShopView.OpenType uses, so its list never mixes with a mall page.
    /// </summary>
    public enum LimitType : byte
    {
        GuildDePoints = 7,
    }
}
