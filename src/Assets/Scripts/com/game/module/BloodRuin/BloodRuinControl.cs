/*
 * Routes the three blood ruin server messages to their handlers and sends the reward claim
 * request. Info messages are stored in BloodRuinMode, which raises UPDATE_INFO for the views that
 * listen to it. Result messages raise RESULT and open BloodRuinResultView with the reported layer
 * and star count. Reward replies show the matching error for a nonzero code, or a success notice
 * for code 0. RequestReward is called from the result view, and its reply comes back through
 * command 2124.
 */
using System.IO;
using Proto;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;

namespace Assets.Scripts.com.game.module.BloodRuin
{
    /// <summary>
    /// 血祭遗迹控制器
    /// </summary>
    public class BloodRuinControl : BaseControl<BloodRuinControl>
    {
        protected override void NetListener()
        {
            // Each command id is bound to the handler that decodes the matching message type; none
            // of them runs until NetListener has registered it.
            AppNet.main.addCMD(2122u, Fun_8_74);
            AppNet.main.addCMD(2123u, Fun_8_75);
            AppNet.main.addCMD(2124u, Fun_8_76);
        }

        /// <summary>
        /// 副本信息
        /// </summary>
        private void Fun_8_74(INetData data)
        {
            DungeonBloodRuinInfoMsg_8_74 msg = new DungeonBloodRuinInfoMsg_8_74();
            msg.read(data.GetMemoryStream());

            BloodRuinMode.Instance.UpdateInfo(msg);
        }

        /// <summary>
        /// 副本结果
        /// </summary>
        private void Fun_8_75(INetData data)
        {
            DungeonBloodRuinResultMsg_8_75 msg = new DungeonBloodRuinResultMsg_8_75();
            msg.read(data.GetMemoryStream());

            // The RESULT event is raised before the result view opens, so subscribers receive it
            // first.
            BloodRuinMode.Instance.DataUpdate(BloodRuinMode.RESULT);

            BloodRuinResultView.Instance.OpenView(msg.layer, msg.star);
        }
        /// <summary>
        /// 奖励领取
        /// </summary>
        private void Fun_8_76(INetData data)
        {
            var dataMsg = new DungeonBloodRuinRewardMsg_8_76();
            dataMsg.read(data.GetMemoryStream());

            if (dataMsg.code != 0)
            {
                ErrorCodeManager.ShowError(dataMsg.code);
            }
            else
            {
                MessageManager.Show("奖励已领取");
            }
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        public void RequestReward()
        {
            MemoryStream stream = Module_8.write_8_76();
            AppNet.gameNet.send(stream);
        }
    }
}
