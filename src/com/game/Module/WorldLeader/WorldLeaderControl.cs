/*
 * Binds the World Leader server messages to handlers and sends the client's requests. Handlers
 * read one message from the received stream and pass it to a WorldLeaderMode method; the info
 * handler also calls BossRemindMode.OnBossInfoInit for the World Leader type. Requests are built
 * by Module_135 and sent through AppNet.gameNet.
 */
namespace com.game.module.WorldLeader
{
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.utils;
    using com.net;
    using com.net.interfaces;
    using Proto;
    using System.IO;

    public class WorldLeaderControl : BaseControl<WorldLeaderControl>
    {
        /// <summary>
        /// Codes run 0x8701 to 0x870a in order, each tied to the handler whose suffix follows the
        /// same order, 1 to 10.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x8701, new NetMsgCallback(this.Func_135_1));
            AppNet.main.addCMD(0x8702, new NetMsgCallback(this.Func_135_2));
            AppNet.main.addCMD(0x8703, new NetMsgCallback(this.Func_135_3));
            AppNet.main.addCMD(0x8704, new NetMsgCallback(this.Func_135_4));
            AppNet.main.addCMD(0x8705, new NetMsgCallback(this.Func_135_5));
            AppNet.main.addCMD(0x8706, new NetMsgCallback(this.Func_135_6));
            AppNet.main.addCMD(0x8707, new NetMsgCallback(this.Func_135_7));
            AppNet.main.addCMD(0x8708, new NetMsgCallback(this.Func_135_8));
            AppNet.main.addCMD(0x8709, new NetMsgCallback(this.Func_135_9));
            AppNet.main.addCMD(0x870a, new NetMsgCallback(this.Func_135_10));
        }

        private void Func_135_1(INetData data)
        {
            WildLeaderInfoMsg_135_1 mess = new WildLeaderInfoMsg_135_1();
            mess.read(data.GetMemoryStream());
            // The whole info is replaced here, which also recomputes whether attempts remain.
            Singleton<WorldLeaderMode>.Instance.UpdateInfo(mess);
            Singleton<BossRemindMode>.Instance.OnBossInfoInit(BossRemindMode.BossType.WorldLeader);
        }

        private void Func_135_10(INetData data)
        {
            WildLeaderOwnerInfoMsg_135_10 mess = new WildLeaderOwnerInfoMsg_135_10();
            mess.read(data.GetMemoryStream());
            Singleton<WorldLeaderMode>.Instance.UpdateOwnerInfo(mess);
        }

        private void Func_135_2(INetData data)
        {
            WildLeaderDropLogMsg_135_2 _msg_ = new WildLeaderDropLogMsg_135_2();
            _msg_.read(data.GetMemoryStream());
            Singleton<WorldLeaderMode>.Instance.UpdateLoge(_msg_);
        }

        private void Func_135_3(INetData data)
        {
            WildLeaderRankMsg_135_3 mess = new WildLeaderRankMsg_135_3();
            mess.read(data.GetMemoryStream());
            Singleton<WorldLeaderMode>.Instance.UpdateBattleInfo(mess);
        }

        private void Func_135_4(INetData data)
        {
            WildLeaderUpdateMsg_135_4 mess = new WildLeaderUpdateMsg_135_4();
            mess.read(data.GetMemoryStream());
            Singleton<WorldLeaderMode>.Instance.UpdateRank(mess);
        }

        private void Func_135_5(INetData data)
        {
            WildLeaderBossRebornMsg_135_5 mess = new WildLeaderBossRebornMsg_135_5();
            mess.read(data.GetMemoryStream());
            Singleton<WorldLeaderMode>.Instance.UpdateRebornTime(mess);
        }

        private void Func_135_6(INetData data)
        {
            WildLeaderMirrorMsg_135_6 mess = new WildLeaderMirrorMsg_135_6();
            mess.read(data.GetMemoryStream());
            Singleton<WorldLeaderMode>.Instance.CreateRobot(mess);
        }

        private void Func_135_7(INetData data)
        {
            WildLeaderBuyEnterCountMsg_135_7 mess = new WildLeaderBuyEnterCountMsg_135_7();
            mess.read(data.GetMemoryStream());
            // A nonzero code means the purchase failed: the error is shown and the mode keeps its
            // old counts.
            if (mess.code != 0)
            {
                ErrorCodeManager.ShowError(mess.code);
            }
            else
            {
                Singleton<WorldLeaderMode>.Instance.UpdateTimes(mess);
            }
        }

        private void Func_135_8(INetData data)
        {
            WildLeaderFocusMsg_135_8 mess = new WildLeaderFocusMsg_135_8();
            mess.read(data.GetMemoryStream());
            // opType 1 shows the follow message and any other value the cancel message; the mode
            // then stores opType as the boss's focus value.
            MessageManager.Show((mess.opType == 1) ? "关注成功" : "取消成功", MessageManager.ShowType.NORMAL);
            Singleton<WorldLeaderMode>.Instance.UpdateFollow(mess);
        }

        private void Func_135_9(INetData data)
        {
        }

        public void Request_135_8(uint bossId, byte opType)
        {
        }

        /// <summary>
        /// Request builders share the numbering of the handlers: this one, 135_7 and 135_3 carry
        /// the same suffixes as the info, enter-count and ranking messages read above.
        /// </summary>
        public void Requeset_135_1()
        {
            MemoryStream stream = Module_135.write_135_1();
            AppNet.gameNet.send(stream);
        }

        public void Requeset_135_7(byte way)
        {
            MemoryStream stream = Module_135.write_135_7(way);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Sent by WorldLeaderBattleView when it opens, with the current map id, so the ranking
        /// asked for belongs to the map the player is on.
        /// </summary>
        public void Requiest_135_3(uint mapId)
        {
            MemoryStream stream = Module_135.write_135_3(mapId);
            AppNet.gameNet.send(stream);
        }
    }
}
