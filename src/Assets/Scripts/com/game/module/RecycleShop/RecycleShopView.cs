using com.game.module.test;

namespace Assets.Scripts.com.game.module.RecycleShop
{
    /// <summary>
    /// The recycle shop, where goods are traded back for currency.
    /// </summary>
    public class RecycleShopView : BaseView<RecycleShopView>
    {
        public override string url
        {
            get { return "UI/RecycleShop/RecycleShopView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
    }
}
