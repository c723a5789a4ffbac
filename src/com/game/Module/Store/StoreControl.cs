using com.game.consts;
using com.game.module.test;

namespace com.game.module.Store
{
    /// <summary>
    /// The currency shops' requests: shop info, refresh and buy. The shop requests and replies
    /// are not among the protocol messages in src/Proto, so these send nothing until they exist;
    /// StoreMode.UpdateStoreItems / UpdateBuy take the replies.
    /// </summary>
    public class StoreControl : BaseControl<StoreControl>
    {
        public void GetStoreInfo(StoreShopConst.StoreType shopType)
        {
        }

        public void RefreshStore(byte shopType)
        {
        }

        public void BuyGoods(byte shopType, byte pos, uint goodsId)
        {
        }
    }
}
