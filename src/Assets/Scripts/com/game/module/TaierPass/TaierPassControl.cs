/*
 * Routes the pass protocol group 29_120 to 29_126 between the server and TaierPassMode.
 * NetListener binds each command id to a handler that reads its message from the packet stream.
 * Player actions (claiming a task reward, claiming a level reward, buying experience, buying the
 * luxury tier) open the waiting view before sending. Their replies close it before checking the
 * code: non-zero codes go to ErrorCodeManager, and zero updates the mode, except for the
 * experience purchase, which only shows a notice. Commands 120, 122 and 126 are handled as pushes,
 * with no waiting view and no code check.
 */
using System.IO;
using com.game.module.test;
using Proto;
using Com.Game.Module.Waiting;
using com.game;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using com.game.manager;
using com.game.data;

namespace Assets.Scripts.com.game.module.TaierPass
{
    public class TaierPassControl : BaseControl<TaierPassControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(CommandID._29_120, Fun_29_120);
            AppNet.main.addCMD(CommandID._29_121, Fun_29_121);
            AppNet.main.addCMD(CommandID._29_122, Fun_29_122);
            AppNet.main.addCMD(CommandID._29_123, Fun_29_123);
            AppNet.main.addCMD(CommandID._29_124, Fun_29_124);
            AppNet.main.addCMD(CommandID._29_125, Fun_29_125);
            AppNet.main.addCMD(CommandID._29_126, Fun_29_126);          
        }

        /// <summary>
        /// Full pass state. An actId of 0 in this message marks the activity as closed, and
        /// TaierPassMode handles that case.
        /// </summary>
        private void Fun_29_120(INetData data)
        {
            GiftPassportInfoMsg_29_120 msg = new GiftPassportInfoMsg_29_120();
            msg.read(data.GetMemoryStream());
            Singleton<TaierPassMode>.Instance.GiftPassportInfo(msg);
        }

        /// <summary>
        /// actId and id together identify the task; TaierPassMode combines them into the key actId
        /// * 100 + id.
        /// </summary>
        public void send_29_121(uint actId,uint id)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = Module_29.write_29_121(actId,id);
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_121(INetData data)
        {
            GiftGetPassportRewardMsg_29_121 msg = new GiftGetPassportRewardMsg_29_121();
            msg.read(data.GetMemoryStream());
            // The waiting view is closed before the code check, so it disappears on failure as
            // well as success.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                Singleton<TaierPassMode>.Instance.UpdateTaskRewardLsit(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_29_122(INetData data)
        {
            GiftUpdatePassportTargetMsg_29_122 msg = new GiftUpdatePassportTargetMsg_29_122();
            msg.read(data.GetMemoryStream());
            Singleton<TaierPassMode>.Instance.UpdateTaskRateLsit(msg);
        }

        /// <summary>
        /// type selects which reward of level lvl to claim. On success, TaierPassMode treats 1 as
        /// the common reward and 2 as the special one.
        /// </summary>
        public void send_29_123(uint actId,byte lvl,byte type)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = Module_29.write_29_123(actId,lvl,type);
            AppNet.gameNet.send(stream);
        }
        private void Fun_29_123(INetData data)
        {
            GiftGetPassportLvlRewardMsg_29_123 msg = new GiftGetPassportLvlRewardMsg_29_123();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                Singleton<TaierPassMode>.Instance.UpdateLvlRewardLsit(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            
        }

        /// <summary>
        /// exp is the pack's experience amount, the same value the buy view uses as its key.
        /// </summary>
        public void send_29_124(uint exp)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = Module_29.write_29_124(exp);
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_124(INetData data)
        {
            GiftPassportBuyExpMsg_29_124 msg = new GiftPassportBuyExpMsg_29_124();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            // On success, only a notice is shown. The stored level and experience change through
            // the 29_126 handler, not here.
            if (msg.code == 0)
            {
                MessageManager.Show("购买成功", MessageManager.ShowType.NORMAL);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void send_29_125()
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = Module_29.write_29_125();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Only msg.code is read from the reply; on success, the mode just sets the luxury flag.
        /// </summary>
        private void Fun_29_125(INetData data)
        {
            GiftPassportBuyLuxuryMsg_29_125 msg = new GiftPassportBuyLuxuryMsg_29_125();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                Singleton<TaierPassMode>.Instance.UpdateGiftPassportBuyLuxury();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Pushed level and experience. TaierPassMode recomputes the level-reward flag only when
        /// the level changed.
        /// </summary>
        private void Fun_29_126(INetData data)
        {
            GiftPassportLvlUpdateMsg_29_126 msg = new GiftPassportLvlUpdateMsg_29_126();
            msg.read(data.GetMemoryStream());          
            Singleton<TaierPassMode>.Instance.UpdateGiftPassportEXPANDLVL(msg);
        }
    }
}
