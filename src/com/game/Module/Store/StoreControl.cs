/*
 * Sends the shop-info, buy and refresh requests and handles the replies. A shop-info reply
 * replaces the shop's items and refresh data in StoreMode. A successful buy marks that position in
 * StoreMode. A refused buy or refresh shows its error code and changes nothing.
 */
using com.game.consts;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace com.game.module.Store
{
    /// <summary>
    /// The currency shops' requests: shop info (15_13), buy (15_14) and refresh (15_15), ids chosen
    /// in module 15 (see the message classes); StoreMode.UpdateStoreItems / UpdateBuy take the
    /// replies, and a refused buy or refresh shows its error.
    /// </summary>
    public class StoreControl : BaseControl<StoreControl>
    {
        protected override void NetListener()
        {
            // The ids follow module*256+sub. For example, 15*256+13 = 3853 is the shop info reply.
            AppNet.main.addCMD(3853u, Fun_15_13);//15-13 商店信息
            AppNet.main.addCMD(3854u, Fun_15_14);//15-14 购买
            AppNet.main.addCMD(3855u, Fun_15_15);//15-15 刷新
        }

        public void GetStoreInfo(StoreShopConst.StoreType shopType)
        {
            // The shop type is sent as a byte, so only enum values from 0 to 255 survive.
            // RefreshStore and BuyGoods already take a raw byte.
            AppNet.gameNet.send(Module_15.write_15_13((byte)shopType));
        }

        public void RefreshStore(byte shopType)
        {
            AppNet.gameNet.send(Module_15.write_15_15(shopType));
        }

        public void BuyGoods(byte shopType, byte pos, uint goodsId)
        {
            AppNet.gameNet.send(Module_15.write_15_14(shopType, pos, goodsId));
        }

        private void Fun_15_13(INetData data)
        {
            StoreInfoMsg_15_13 msg = new StoreInfoMsg_15_13();
            msg.read(data.GetMemoryStream());
            // The byte from the reply is cast back to StoreType. A value with no named member
            // still passes through unchanged.
            Singleton<StoreMode>.Instance.UpdateStoreItems((StoreShopConst.StoreType)msg.shopType, msg.items, msg.refreshType, msg.refreshMoney, msg.refreshNum);
        }

        private void Fun_15_14(INetData data)
        {
            StoreBuyMsg_15_14 msg = new StoreBuyMsg_15_14();
            msg.read(data.GetMemoryStream());
            // If the buy is refused, the error shows and UpdateBuy is skipped, so that position
            // keeps its previous state.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<StoreMode>.Instance.UpdateBuy((StoreShopConst.StoreType)msg.shopType, msg.pos);
        }

        private void Fun_15_15(INetData data)
        {
            StoreRefreshMsg_15_15 msg = new StoreRefreshMsg_15_15();
            msg.read(data.GetMemoryStream());
            // A successful refresh reply does nothing in this handler. Only a nonzero code has an
            // effect.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
    }
}
