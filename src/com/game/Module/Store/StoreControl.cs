using com.game.consts;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace com.game.module.Store
{
    /// <summary>
    /// The currency shops' requests: shop info (15_6), buy (15_7) and refresh (15_8), ids chosen
    /// in module 15 (see the message classes); StoreMode.UpdateStoreItems / UpdateBuy take the
    /// replies, and a refused buy or refresh shows its error.
    /// </summary>
    public class StoreControl : BaseControl<StoreControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(3846u, Fun_15_6);//15-6 商店信息
            AppNet.main.addCMD(3847u, Fun_15_7);//15-7 购买
            AppNet.main.addCMD(3848u, Fun_15_8);//15-8 刷新
        }

        public void GetStoreInfo(StoreShopConst.StoreType shopType)
        {
            AppNet.gameNet.send(Module_15.write_15_6((byte)shopType));
        }

        public void RefreshStore(byte shopType)
        {
            AppNet.gameNet.send(Module_15.write_15_8(shopType));
        }

        public void BuyGoods(byte shopType, byte pos, uint goodsId)
        {
            AppNet.gameNet.send(Module_15.write_15_7(shopType, pos, goodsId));
        }

        private void Fun_15_6(INetData data)
        {
            StoreInfoMsg_15_6 msg = new StoreInfoMsg_15_6();
            msg.read(data.GetMemoryStream());
            Singleton<StoreMode>.Instance.UpdateStoreItems((StoreShopConst.StoreType)msg.shopType, msg.items, msg.refreshType, msg.refreshMoney, msg.refreshNum);
        }

        private void Fun_15_7(INetData data)
        {
            StoreBuyMsg_15_7 msg = new StoreBuyMsg_15_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<StoreMode>.Instance.UpdateBuy((StoreShopConst.StoreType)msg.shopType, msg.pos);
        }

        private void Fun_15_8(INetData data)
        {
            StoreRefreshMsg_15_8 msg = new StoreRefreshMsg_15_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
    }
}
