/*
 * Sends shop requests to the server and turns the replies into ShopMode updates. GetInfo and Buy
 * write messages 5_18 and 5_19 to the game connection. The handlers registered in NetListener read
 * the matching replies from the stream and pass either the whole goods list or the bought entry id
 * to ShopMode, which then notifies its listening views.
 */
using com.game.module.test;
using Proto;
using com.net.interfaces;
using System.IO;
using com.net;
using com.game;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.SilkRoad;
using com.game.consts;
using com.game.vo;
using com.game.Public.Message;
using com.game.manager;
using com.game.cmd;

namespace Assets.Scripts.com.game.module.Shop
{
    class ShopControl : BaseControl<ShopControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(CMD.CMD_5_18, Fun_5_18);
            AppNet.main.addCMD(CMD.CMD_5_19, Fun_5_19);
        }
        private void Fun_5_18(INetData receiveData)
        {
            GoodsNpcShopInfoMsg_5_18 msg = new GoodsNpcShopInfoMsg_5_18();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ShopMode>.Instance.UpdateShopInfo(msg.list);
        }
        private void Fun_5_19(INetData receiveData)
        {
            GoodsBuyNpcShopGoodsMsg_5_19 msg = new GoodsBuyNpcShopGoodsMsg_5_19();
            msg.read(receiveData.GetMemoryStream());
            // Code 0 means success. Any other code is handed to ErrorCodeManager, and the shop
            // data is left as it was.
            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ShopControl_100"), MessageManager.ShowType.NORMAL);
              
                Singleton<ShopMode>.Instance.UpdateShopBuy(msg.id);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }


        internal void GetInfo(ShopMode.Type type)
        {
            // The enum goes out as its byte value, so Type.Normal is sent as 1.
            MemoryStream stream = Module_5.write_5_18((byte)type);
            AppNet.gameNet.send(stream);
        }

        internal void Buy(ushort id, uint goodsId, ushort num)
        {
            MemoryStream stream = Module_5.write_5_19(id, goodsId, num);
            AppNet.gameNet.send(stream);
        }
    }
}
