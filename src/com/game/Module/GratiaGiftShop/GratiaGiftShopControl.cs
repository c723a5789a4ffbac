/*
 * Network glue for the gratis gift shop. NetListener binds the 29_141 and 29_142 responses.
 * Sen_29_141 asks for the gift list and Sen_29_142 asks for a purchase by id and type. The
 * handlers decode the replies into GratiaGiftShopMode.
 */
using UnityEngine;
using com.game.module.test;
using com.net;
using com.game;
using com.game.Public.Message;
using Proto;
using System.IO;
using com.net.interfaces;
namespace Com.Game.Module.GratiaGiftShop
{
    public class GratiaGiftShopControl : BaseControl<GratiaGiftShopControl>
    {
        public GratiaGiftShopControl()
        {

        }

        protected override void NetListener()
        {
            AppNet.main.addCMD((int)Module_29.RESPONSE_29_141, Fun_29_141);
            AppNet.main.addCMD((int)Module_29.RESPONSE_29_142, Fun_29_142);
        }

        public void Sen_29_141()
        {
            MemoryStream ms = Module_29.write_29_141();
            AppNet.gameNet.send(ms);
        }

        void Fun_29_141(INetData receiveData)
        {
            GiftOpenServerGiftInfoMsg_29_141 msg = new GiftOpenServerGiftInfoMsg_29_141();
            msg.read(receiveData.GetMemoryStream());
            // The list reply is passed on without an error check; the mode decides from it whether
            // the shop is open.
            Singleton<GratiaGiftShopMode>.Instance.UpdateLimitShop(msg);
        }

        public void Sen_29_142(uint id, uint type)
        {
            MemoryStream ms = Module_29.write_29_142(id,type);
            AppNet.gameNet.send(ms);
        }

        void Fun_29_142(INetData receiveData)
        {
            GiftOpenServerGiftBuyMsg_29_142 msg = new GiftOpenServerGiftBuyMsg_29_142();
            msg.read(receiveData.GetMemoryStream());
            // A nonzero code is shown, and the mode keeps its current counts.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GratiaGiftShopMode>.Instance.UpdateLimitShopBuy(msg);
        }
    }
}
