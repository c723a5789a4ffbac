/*
 * Routes PUBG network messages into PUBGMode: NetListener binds five command ids on AppNet.main,
 * and each handler parses the payload stream into its Proto message before passing it to one
 * PUBGMode update method. request1 builds the outgoing request with the Proto writer and sends it
 * on AppNet.gameNet.
 */
namespace Assets.Scripts.com.game.module.pubg
{
    using global::com.game;
    using global::com.game.module.test;
    using global::com.net;
    using global::com.net.interfaces;
    using System.IO;

    public class PUBGControl : BaseControl<PUBGControl>
    {
        private void Fun_130_1(INetData data)
        {
            Proto.PubgInfoMsg_130_1 msg = new Proto.PubgInfoMsg_130_1();
            msg.read(data.GetMemoryStream());
            Singleton<PUBGMode>.Instance.UpdateInfo(msg);
        }

        private void Fun_130_2(INetData data)
        {
            Proto.PubgBattleInfoMsg_130_2 msg = new Proto.PubgBattleInfoMsg_130_2();
            msg.read(data.GetMemoryStream());
            Singleton<PUBGMode>.Instance.UpdateBattleInfo(msg);
        }

        private void Fun_130_3(INetData data)
        {
            Proto.PubgBattleUpdateMsg_130_3 msg = new Proto.PubgBattleUpdateMsg_130_3();
            msg.read(data.GetMemoryStream());
            Singleton<PUBGMode>.Instance.UpdateMyBattleInfo(msg);
        }

        private void Fun_130_4(INetData data)
        {
            Proto.PubgRoundResultMsg_130_4 msg = new Proto.PubgRoundResultMsg_130_4();
            msg.read(data.GetMemoryStream());
            Singleton<PUBGMode>.Instance.UpdateRound(msg);
        }

        private void Fun_130_6(INetData data)
        {
            Proto.PubgSafeZoneMsg_130_6 msg = new Proto.PubgSafeZoneMsg_130_6();
            msg.read(data.GetMemoryStream());
            Singleton<PUBGMode>.Instance.UpdateEffect(msg);
        }

        /// <summary>
        /// Each command id has exactly one handler, so a message is fully read before PUBGMode sees
        /// it.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x8201, new NetMsgCallback(this.Fun_130_1));
            AppNet.main.addCMD(0x8202, new NetMsgCallback(this.Fun_130_2));
            AppNet.main.addCMD(0x8203, new NetMsgCallback(this.Fun_130_3));
            AppNet.main.addCMD(0x8204, new NetMsgCallback(this.Fun_130_4));
            AppNet.main.addCMD(0x8206, new NetMsgCallback(this.Fun_130_6));
        }

        /// <summary>
        /// The request carries no arguments; the listeners above receive the replies.
        /// </summary>
        public void request1()
        {
            MemoryStream p = Proto.Module_130.write_130_1();
            AppNet.gameNet.send(p);
        }
    }
}
