namespace com.game.module.Mall
{
    /// <summary>
    /// How a limited good is limited (PLimitGoods.saleType). Personal: a lifetime limit per
    /// player, count being what is left to buy (saleType 3 in OffHookQuickBuyView). Vipsuper: the
    /// VIP sale (MallShopView.SaleType.Vip), bought only from vipLimit on.
    /// </summary>
    public enum LimitGoodsSaleType : byte
    {
        Personal = 3,
        Vipsuper = 10,
    }
}
