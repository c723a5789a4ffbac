using com.game.module.test;

namespace Assets.Scripts.com.game.module.RecycleShop
{
    /// <summary>
    /// The recycle shop. AppFacde creates it at launch; it has no requests or replies of its own yet.
    /// </summary>
    public class RecycleShopControl : BaseControl<RecycleShopControl>
    {
    }
}
