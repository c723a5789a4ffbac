/*
 * Sends ranking and like requests to the game server and handles the three replies. NetListener
 * binds each incoming command id to a handler, and each handler reads its message from the stream
 * and then either passes it to the RankModel singleton or shows a result to the player.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
	public class RankControl : BaseControl<RankControl>
    {
        protected override void NetListener()
        {
            base.NetListener();
            AppNet.main.addCMD(5121u, Func_20_1);
            AppNet.main.addCMD(5122u, Func_20_2);
            AppNet.main.addCMD(5123u, Func_20_3);
        }

        /// <summary>
        /// Asks for one ranking; the reply arrives in Func_20_1.
        /// </summary>
        public void Request_20_1(ushort rankID)
        {
            MemoryStream stream = Module_20.write_20_1(rankID);
            AppNet.gameNet.send(stream);
        }
        private void Func_20_2(INetData receiveData)
        {
            RankWorshipInfoMsg_20_2 msg = new RankWorshipInfoMsg_20_2();
            msg.read(receiveData.GetMemoryStream());
            // There is no result-code check here; the raw flag byte goes straight to RankModel.
            Singleton<RankModel>.Instance.UpdateRankWorkShipInfo(msg.isWorship);
            
        }
        private void Func_20_3(INetData receiveData)
        {
            RankWorshipMsg_20_3 msg = new RankWorshipMsg_20_3();
            msg.read(receiveData.GetMemoryStream());
            // Zero means success; any other code goes to the error display.
            if (msg.code == 0)
            {
                MessageManager.Show("点赞成功", MessageManager.ShowType.NORMAL);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }

        }

        public void DoRankWorkShip()
        {
            MemoryStream stream = Module_20.write_20_3();
            AppNet.gameNet.send(stream);
        }

        private void Func_20_1(INetData receiveData)
        {
            RankInfoMsg_20_1 msg = new RankInfoMsg_20_1();
            msg.read(receiveData.GetMemoryStream());
            // Only successful replies reach the model, so a failed request leaves any cached data
            // for that type in place.
            if (msg.code == 0)
            {
                Singleton<RankModel>.Instance.UpdateMsg_20_1(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
    }
