/*
 * Sends the four black-market requests of protocol module 70 and turns each reply into a
 * BlackMarketMode update. NetListener maps command ids 17921 to 17924 to the handlers Fun_70_1 to
 * Fun_70_4, and each handler reads its message from the reply stream. Buy and refresh replies with
 * a nonzero code show the error and leave the model unchanged. The info reply also opens
 * BlackMarketView, so the panel appears only after its slot data has arrived.
 */
using com.game.module.test;
using com.game.utils;
using com.net;
using System.IO;
using com.game.manager;
using com.game.consts;
using com.game.Public.Message;
using Proto;
using com.net.interfaces;
using com.game;

namespace Assets.Scripts.com.game.module.BlackMarket
{
        class BlackMarketControl : BaseControl<BlackMarketControl>
        {
            /// <summary>
            /// Records whether a coin reply has arrived, so repeated request1 calls send nothing
            /// unless forced.
            /// </summary>
            private bool hasData = false;
            // 事件回调
            protected override void NetListener()
            {
                AppNet.main.addCMD(17921u, Fun_70_1);
                AppNet.main.addCMD(17922u, Fun_70_2);
                AppNet.main.addCMD(17923u, Fun_70_3);
                AppNet.main.addCMD(17924u, Fun_70_4);
            }
            /// <summary>
            /// 黑市币数量
            /// </summary>
            public void request1(bool force = false)
            {
                // Example: the first call sends. After Fun_70_1 sets hasData, request1() sends
                // nothing and request1(true) sends again.
                if (!hasData || force)
                {
                    MemoryStream ms = Module_70.write_70_1();
                    AppNet.gameNet.send(ms);
                }
            }
            private void Fun_70_1(INetData data)
            {
                BlackMarketBlackCoinMsg_70_1 msg = new BlackMarketBlackCoinMsg_70_1();
                msg.read(data.GetMemoryStream());
                Singleton<BlackMarketMode>.Instance.updateCoin(msg.coin);
                // Set only after the coin has reached the model, so if no reply arrives the next
                // request1 still sends.
                hasData = true;
            }
            /// <summary>
            /// 打开panel
            /// </summary>
            public void request2()
            {
                MemoryStream ms = Module_70.write_70_2();
                AppNet.gameNet.send(ms);
            }
            private void Fun_70_2(INetData data)
            {
                BlackMarketInfoMsg_70_2 msg = new BlackMarketInfoMsg_70_2();
                msg.read(data.GetMemoryStream());
                Singleton<BlackMarketMode>.Instance.updateInfo(msg);
                // The model is updated first, then OpenView runs, so the view's open handler reads
                // the new slot list.
                Singleton<BlackMarketView>.Instance.OpenView();
            }
            /// <summary>
            /// 购买道具
            /// </summary>
            public void request3(byte pos)
            {
                // pos is the slot's PBlackMarket.pos value, not an index into the list.
                MemoryStream ms = Module_70.write_70_3(pos);
                AppNet.gameNet.send(ms);
            }
            private void Fun_70_3(INetData data)
            {
                BlackMarketBuyMsg_70_3 msg = new BlackMarketBuyMsg_70_3();
                msg.read(data.GetMemoryStream());
                // With a nonzero code the error is shown and the slot stays buyable in the model.
                if (msg.code != 0)
                {
                    ErrorCodeManager.ShowError(msg.code);
                    return;
                }
                Singleton<BlackMarketMode>.Instance.buySucceed(msg);
            }
            /// <summary>
            /// 刷新道具
            /// </summary>
            public void request4(byte type=1)
            {
                // type defaults to 1. BlackMarketView sends 1 when the bag holds item 100012 and 2
                // otherwise.
                MemoryStream ms = Module_70.write_70_4(type);
                AppNet.gameNet.send(ms);
            }
            private void Fun_70_4(INetData data)
            {
                BlackMarketRefreshMsg_70_4 msg = new BlackMarketRefreshMsg_70_4();
                msg.read(data.GetMemoryStream());
                if (msg.code != 0)
                {
                    ErrorCodeManager.ShowError(msg.code);
                    return;
                }
                Singleton<BlackMarketMode>.Instance.reFreshSucceed(msg);
            }
        }
}
