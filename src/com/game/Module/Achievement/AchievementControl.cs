/*
 * Connects the achievement feature to the game server. NetListener binds each command id to a
 * handler. Each handler reads the incoming bytes into its message type from the data's memory
 * stream and passes the result to the AchievementMode singleton. The public methods build request
 * streams through Module_37 and send them on AppNet.gameNet. Handlers whose message carries a code
 * stop and show it through ErrorCodeManager when it is non-zero, so the model only receives
 * successful replies. Requests and replies are not paired here: each reply arrives later, on its
 * own, through its registered handler.
 */
using com.game.module.test;
using Proto;
using System.Collections.Generic;
using com.net;
using com.net.interfaces;
using com.game.vo;
using com.game.module.map;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using System.IO;

namespace com.game.module.Achievement
{
    class AchievementControl : BaseControl<AchievementControl>
    {
        /// <summary>
        /// Each command id is bound to the handler whose suffix matches the message it decodes. For
        /// example, 9474u goes to Fun_37_2, which reads AchieveGetRewardMsg_37_2.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(9473u, Fun_37_1);
            AppNet.main.addCMD(9474u, Fun_37_2);
            AppNet.main.addCMD(9475u, Fun_37_3);
            AppNet.main.addCMD(9476u, Fun_37_4);

            AppNet.main.addCMD(9482u, Fun_37_10);
            AppNet.main.addCMD(9483u, Fun_37_11);
            AppNet.main.addCMD(9484u, Fun_37_12);

            AppNet.main.addCMD(9485u, Fun_37_13);
        }

        /// <summary>
        /// The batch reward reply has no code check, so its list goes straight to OnGetRewardAll.
        /// </summary>
        private void Fun_37_4(INetData data)
        {
            AchieveBatchGetRewardMsg_37_4 msg = new AchieveBatchGetRewardMsg_37_4();
            msg.read(data.GetMemoryStream());
            Singleton<AchievementMode>.Instance.OnGetRewardAll(msg.list);
        }

        /// <summary>
        /// When the role id is the local player's, the new level goes to the achievement model. For
        /// any other role, the matching PlayerVo takes the level and refreshes its title info.
        /// </summary>
        private void Fun_37_12(INetData data)
        {
            AchieveUpdateTitleMsg_37_12 msg = new AchieveUpdateTitleMsg_37_12();
            msg.read(data.GetMemoryStream());
            if (msg.roleId == MeVo.instance.Id)
            {
                Singleton<AchievementMode>.Instance.UpdateLvl(msg.lvl);
            }
            else
            {
                PlayerVo vo = PlayerMgr.instance.getPlayer(msg.roleId);
                vo.AchieveLvl = msg.lvl;
                vo.UpdateTitleInfo();
            }
        }

        /// <summary>
        /// Asks for the achievement history; the reply is handled by Fun_37_13.
        /// </summary>
        public void GetAchieveHistory()
        {
            MemoryStream stream = Module_37.write_37_13();
            AppNet.gameNet.send(stream);
        }

        private void Fun_37_13(INetData data)
        {
            AchieveHistoryMsg_37_13 msg = new AchieveHistoryMsg_37_13();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<AchievementMode>.Instance.UpdateAchieveHistory(msg);
        }

        /// <summary>
        /// This is the reply to CallLvlUp. On success it calls UpdatePoint with no argument, unlike
        /// Fun_37_10, which passes the point value read from the message.
        /// </summary>
        private void Fun_37_11(INetData data)
        {
            AchieveUpgradeTitleMsg_37_11 msg = new AchieveUpgradeTitleMsg_37_11();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<AchievementMode>.Instance.UpdatePoint();
        }

        private void Fun_37_10(INetData data)
        {
            AchievePointMsg_37_10 msg = new AchievePointMsg_37_10();
            msg.read(data.GetMemoryStream());
            Singleton<AchievementMode>.Instance.UpdatePoint(msg.point);
        }

        /// <summary>
        /// The same message first updates the model's state and is then passed to OpenMessageView.
        /// </summary>
        private void Fun_37_3(INetData data)
        {
            AchieveUpdateMsg_37_3 msg = new AchieveUpdateMsg_37_3();
            msg.read(data.GetMemoryStream());
            Singleton<AchievementMode>.Instance.UpdateAchieve(msg);
            Singleton<AchievementMode>.Instance.OpenMessageView(msg);
        }
        /// <summary>
        /// 领取成就奖励
        /// </summary>
        /// <param name="data"></param>
        private void Fun_37_2(INetData data)
        {
            AchieveGetRewardMsg_37_2 msg = new AchieveGetRewardMsg_37_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<AchievementMode>.Instance.OnGetReward(msg.id);
        }

        /// <summary>
        /// This is the full info reply to GetInfo. The one message feeds UpdateInfo and then
        /// UpdateMessageAchieve, in that order.
        /// </summary>
        private void Fun_37_1(INetData data)
        {
            AchieveAchieveMsg_37_1 msg = new AchieveAchieveMsg_37_1();
            msg.read(data.GetMemoryStream());
            Singleton<AchievementMode>.Instance.UpdateInfo(msg);

            Singleton<AchievementMode>.Instance.UpdateMessageAchieve(msg);
        }

        public void GetInfo()
        {
            MemoryStream stream = Module_37.write_37_1();
            AppNet.gameNet.send(stream);
        }
        
        /// <summary>
        /// Claims the reward for one achievement id. The result arrives in Fun_37_2, which passes
        /// the id to OnGetReward on success.
        /// </summary>
        public void GetReward(uint id)
        {
            MemoryStream stream = Module_37.write_37_2(id);
            AppNet.gameNet.send(stream);
        }

        public void CallLvlUp()
        {
            MemoryStream stream = Module_37.write_37_11();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Claims several rewards in one request; the reply is handled by Fun_37_4.
        /// </summary>
        public void GetRewardAll(List<uint> list)
        {
            MemoryStream stream = Module_37.write_37_4(list);
            AppNet.gameNet.send(stream);
        }
    }
}
