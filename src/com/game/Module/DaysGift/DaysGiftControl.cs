/*
 * Connects the daily gift screen to the server. A handler for command 7526 reads the
 * GiftDailyGiftMsg_29_102 reply and hands it to DaysGiftMode. GetInfo opens the waiting view and
 * sends the request that Module_29.write_29_102 builds.
 */
using com.game.module.test;
using Proto;
using System.IO;
using com.net;
using com.net.interfaces;
using com.game;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.DaysGift
{
    public class DaysGiftControl:BaseControl<DaysGiftControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(7526u,delegate(INetData data)
                {
                GiftDailyGiftMsg_29_102 msg = new GiftDailyGiftMsg_29_102();
                    msg.read(data.GetMemoryStream());
                    Singleton<DaysGiftMode>.Instance.UpdateGiftsInfo(msg);
                });
        }
        public void GetInfo()
        {
            // Opens the waiting view before the request goes out, so it is shown while the reply
            // is pending.
            Singleton<WaitingView>.Instance.OpenView(true);
            MemoryStream stream = Module_29.write_29_102();
            AppNet.gameNet.send(stream);
        }
    }
}
