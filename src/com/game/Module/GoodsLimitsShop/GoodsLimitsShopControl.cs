/*
 * Network glue for the limited-time discount shop. NetListener maps the 5_40, 5_41 and 5_42
 * responses to handlers, and the Sen_ methods serialize requests through Module_5 and send them on
 * the game connection. The handlers decode replies and pass them to GoodsLimitsShopMode. On a 5_41
 * purchase reply the mode sends 5_40 again, so each successful buy is followed by a fresh shop
 * listing.
 */
using UnityEngine;
using com.game.module.test;
using com.net;
using com.game;
using com.game.Public.Message;
using Proto;
using System.IO;
using com.net.interfaces;
namespace Com.Game.Module.GoodsLimitsShop
{
    public class GoodsLimitsShopControl : BaseControl<GoodsLimitsShopControl>
    {
        public GoodsLimitsShopControl()
        {

        }

        protected override void NetListener()
        {
            AppNet.main.addCMD((int)Module_5.RESPONSE_5_40, Fun_5_40);
            AppNet.main.addCMD((int)Module_5.RESPONSE_5_41, Fun_5_41);
            AppNet.main.addCMD((int)Module_5.RESPONSE_5_42, Fun_5_42);
        }

        public void Sen_5_40()
        {
            MemoryStream ms = Module_5.write_5_40();
            AppNet.gameNet.send(ms);
        }

        void Fun_5_40(INetData receiveData)
        {
            GoodsLimitShopMsg_5_40 msg = new GoodsLimitShopMsg_5_40();
            msg.read(receiveData.GetMemoryStream());
            // The 5_40 reply has no error code check. Its contents go straight to the mode, which
            // opens or closes the shop from them.
            Singleton<GoodsLimitsShopMode>.Instance.UpdateLimitShop(msg);
        }

        public void Sen_5_41(byte pos)
        {
            MemoryStream ms = Module_5.write_5_41(pos);
            AppNet.gameNet.send(ms);
        }

        public void Sen_5_42(uint id, uint goodsId)
        {
            MemoryStream ms = Module_5.write_5_42(id,goodsId);
            AppNet.gameNet.send(ms);
        }

        public void Fun_5_41(INetData receiveData)
        {
            GoodsLimitShopBuyMsg_5_41 msg = new GoodsLimitShopBuyMsg_5_41();
            msg.read(receiveData.GetMemoryStream());
            // A nonzero code is shown through ErrorCodeManager and the mode is left untouched.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GoodsLimitsShopMode>.Instance.UpdateLimitShopBuy(msg);
        }

        public void Fun_5_42(INetData receiveData)
        {
            GoodsTreasureChestMsg_5_42 msg = new GoodsTreasureChestMsg_5_42();
            msg.read(receiveData.GetMemoryStream());
            // The 5_42 reply only reports a nonzero code; nothing else is done with it here.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
    }
}
