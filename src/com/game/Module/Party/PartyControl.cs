/*
 * Binds handlers for six server commands of the party feature and sends the fireworks request.
 * Each handler creates the matching Proto message, fills it from the packet's memory stream and
 * passes it on. State, fireworks info and countdown go to PartyMode, which stores them and
 * notifies listening views. The best-image data opens PartyWinView, and a fireworks-use reply
 * shows an error only when its code is non-zero. The handlers run only after NetListener has
 * registered them on AppNet.main.
 */
using System.IO;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;

namespace com.game.module.Party
{
    class PartyControl : BaseControl<PartyControl>
    {
        public PartyControl()
        {
        }

        protected override void NetListener()
        {
            // Each command code is bound to one handler, which receives the packet as INetData.
            AppNet.main.addCMD(24065u, Fun_94_1);
            AppNet.main.addCMD(24066u, Fun_94_2);
            AppNet.main.addCMD(24067u, Fun_94_3);
            AppNet.main.addCMD(24068u, Fun_94_4);
            AppNet.main.addCMD(24069u, Fun_94_5);
            AppNet.main.addCMD(24070u, Fun_94_6);
        }

        private void Fun_94_6(INetData data)
        {
            BallRoundBeginCountdownMsg_94_6 msg = new BallRoundBeginCountdownMsg_94_6();
            msg.read(data.GetMemoryStream());
            // Only the time field is forwarded; PartyMode passes it to views as an
            // UPDATE_CHANGETIME event without storing it.
            Singleton<PartyMode>.Instance.UpdateChangeTime(msg.time);
        }

        private void Fun_94_5(INetData data)
        {
        }

        private void Fun_94_4(INetData data)
        {
            BallUseFireworksMsg_94_4 msg = new BallUseFireworksMsg_94_4();
            msg.read(data.GetMemoryStream());
            // A code of 0 is treated as success and shows nothing; any other code is handed to
            // ErrorCodeManager for display.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_94_3(INetData data)
        {
            BallFireworksInfoMsg_94_3 msg = new BallFireworksInfoMsg_94_3();
            msg.read(data.GetMemoryStream());
            Singleton<PartyMode>.Instance.UpdateFireworksInfo(msg);
        }

        private void Fun_94_2(INetData data)
        {
            BallBestImageMsg_94_2 msg = new BallBestImageMsg_94_2();
            msg.read(data.GetMemoryStream());
            Singleton<PartyWinView>.Instance.OpenView(msg.list, msg.isBest);
        }

        private void Fun_94_1(INetData data)
        {
            BallStateMsg_94_1 msg = new BallStateMsg_94_1();
            msg.read(data.GetMemoryStream());
            Singleton<PartyMode>.Instance.UpdateState(msg);
        }

        public void UseFireworks()
        {
            // The request is sent on AppNet.gameNet, a different object from the AppNet.main that
            // the handlers above are registered on.
            MemoryStream stream = Module_94.write_94_4();
            AppNet.gameNet.send(stream);
        }
    }
}
