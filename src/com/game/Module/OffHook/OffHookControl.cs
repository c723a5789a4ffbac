/*
 * Connects the off-hook feature to the game server. NetListener binds three command ids to
 * handlers that decode incoming messages and hand them to the OffHookMode singleton. The public
 * methods build request streams and send them over the game connection.
 */
namespace Com.Game.Module.OffHook
{
    using com.game;
    using com.game.manager;
    using com.game.module.test;
    using com.net;
    using com.net.interfaces;
    using com.game.Public.Message;
    using Proto;
    using System.IO;

    public class OffHookControl : BaseControl<OffHookControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x338, new NetMsgCallback(this.Fun_3_56));
            AppNet.main.addCMD(0x339, new NetMsgCallback(this.Fun_3_57));
            AppNet.main.addCMD(0x33c, new NetMsgCallback(this.Fun_3_60));
        }

        /// <summary>
        /// An incremental update carries one key/value pair, which OffHookMode.UpdateHook applies
        /// to the stored info; it has no effect until a full info message has been stored.
        /// </summary>
        private void Fun_3_56(INetData data)
        {
            RoleOffHookUpdateMsg_3_56 msg = new RoleOffHookUpdateMsg_3_56();
            msg.read(data.GetMemoryStream());
            Singleton<OffHookMode>.Instance.UpdateHook(msg.time);
        }

        /// <summary>
        /// A full info message replaces the stored info as a whole.
        /// </summary>
        private void Fun_3_57(INetData data)
        {
            RoleOffHookInfoMsg_3_57 msg = new RoleOffHookInfoMsg_3_57();
            msg.read(data.GetMemoryStream());
            Singleton<OffHookMode>.Instance.UpdateInfo(msg);
        }

        /// <summary>
        /// Reply to a reward claim: a non-zero code shows the error and leaves the goods list as it
        /// is, while zero clears the locally held goods.
        /// </summary>
        private void Fun_3_60(INetData data)
        {
            RoleGetOffHookRewardMsg_3_60 msg = new RoleGetOffHookRewardMsg_3_60();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                Singleton<OffHookMode>.Instance.DeleteGoods();
            }
        }

        /// <summary>
        /// Only sends the request; the stored info changes only when the handlers above receive
        /// data.
        /// </summary>
        public void RequsetOffHookInfo()
        {
            MemoryStream stream = Module_3.write_3_57();
            AppNet.gameNet.send(stream);
        }

        public void RequestGetGoods()
        {
            MemoryStream stream = Module_3.write_3_60();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Sends the player's remind choice as a boolean; no local state is kept for it.
        /// </summary>
        public void OffTimeIsRemind(bool isRemind)
        {
            MemoryStream stream = Module_3.write_3_61(isRemind);
            AppNet.gameNet.send(stream);
        }
    }
}
