namespace Com.Game.Module
{
    /// <summary>
    /// Function-open ids (the UIGuideConst id space) of the shops whose modes check them: the
    /// limited discount shop (UI_GOODSLIMITSSHOP) and the gratia gift shop (GratiaGiftShopView's
    /// panelID, UI_GratiaGiftShop).
    /// </summary>
    public enum OpenLevleFuncId
    {
        DiscountRushGift = 349,
        GratisGift = 533
    }
}
