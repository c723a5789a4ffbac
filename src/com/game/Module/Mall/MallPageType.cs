namespace com.game.module.Mall
{
    /// <summary>
    /// A mall page as the limit lists key it (a byte); the values are those of
    /// MallShopView.OpenType, whose openType the views pass on as the page.
    /// </summary>
    public enum MallPageType : byte
    {
        Auction = 10,
    }
}
