namespace com.game.module.Mall
{
    /// <summary>
    /// Called by MallView after a purchase in a shop opened from an item's how-to-get guide.
    /// </summary>
    public delegate void OpenShopViewCallBack();
}
