using System.IO;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.ChallengeTheLords
{
    /// <summary>
    /// Raid (loot) requests of the lords event: the target list (127_2), the raid itself (127_3),
    /// the player's own raid log (127_13) and the log of raids between others (127_14).
    /// </summary>
    public class LootControl : BaseControl<LootControl>
    {
        protected override void NetListener()
        {
            base.NetListener();
            // Command id = 127 * 256 + message.
            AppNet.main.addCMD(32514u, this.Func_127_2);
            AppNet.main.addCMD(32515u, this.Func_127_3);
            AppNet.main.addCMD(32525u, this.Func_127_13);
            AppNet.main.addCMD(32526u, this.Func_127_14);
        }

        public void Request_127_2()
        {
            AppNet.gameNet.send(Module_127.write_127_2());
        }

        /// <summary>
        /// The raided player is remembered before the request, so the result view can name them.
        /// </summary>
        public void Request_127_3(ulong roleId)
        {
            Singleton<LootModel>.Instance.SetVsPlayer(roleId);
            AppNet.gameNet.send(Module_127.write_127_3(roleId));
        }

        public void Request_127_13()
        {
            AppNet.gameNet.send(Module_127.write_127_13());
        }

        /// <summary>
        /// The log of raids between other players.
        /// </summary>
        public void GetLootRecordInfo()
        {
            AppNet.gameNet.send(Module_127.write_127_14());
        }

        private void Func_127_2(INetData receiveData)
        {
            ChallengeLordSnatchListMsg_127_2 msg = new ChallengeLordSnatchListMsg_127_2();
            msg.read(receiveData.GetMemoryStream());
            Singleton<LootModel>.Instance.UpdateSnatchList(msg);
        }

        /// <summary>
        /// On success the server takes the player into the raid copy; only a failure is shown here.
        /// </summary>
        private void Func_127_3(INetData receiveData)
        {
            ChallengeLordSnatchMsg_127_3 msg = new ChallengeLordSnatchMsg_127_3();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                MessageManager.Show(BaseDataMgr.instance.GetErrorCodeVo(msg.code).desc, MessageManager.ShowType.FAST);
            }
        }

        private void Func_127_13(INetData receiveData)
        {
            ChallengeLordSnatchLogMsg_127_13 msg = new ChallengeLordSnatchLogMsg_127_13();
            msg.read(receiveData.GetMemoryStream());
            Singleton<LootModel>.Instance.UpdateSelfLog(msg);
        }

        private void Func_127_14(INetData receiveData)
        {
            ChallengeLordSnatchRecordMsg_127_14 msg = new ChallengeLordSnatchRecordMsg_127_14();
            msg.read(receiveData.GetMemoryStream());
            Singleton<LootModel>.Instance.UpdateOtherLog(msg);
        }
    }
}
