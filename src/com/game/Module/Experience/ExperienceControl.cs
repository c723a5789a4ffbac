/*
 * Connects liveness (module 53) and reward-find (module 118) network messages to ExperienceMode.
 * NetListener maps each incoming protocol id to a handler. Each handler reads its message from the
 * stream. Those with a result code forward data on zero and show the error otherwise, while 53_8,
 * 53_1, 53_2, 118_3 and 118_5 forward without checking any code. Outgoing requests build a stream
 * with the Module_53 or Module_118 writers and send it on AppNet.gameNet. The reply then arrives
 * at the matching handler registered here.
 */
using System.IO;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.Experience
{
    class ExperienceControl : BaseControl<ExperienceControl>
    {
        protected override void NetListener()
        {
            // Replies reach the handlers below only for the ids registered in this method.
            AppNet.main.addCMD(ProtoID.LIVENESSS_ACTIVITY_STATUS_MSG53_8, Fun_53_8);
            AppNet.main.addCMD(ProtoID.SWEEP_RESULT_MSG_53_7, Fun_53_7);
            AppNet.main.addCMD(ProtoID.DAILY_REWARD_RESPONSE53_6, Fun_53_6);
            AppNet.main.addCMD(ProtoID.CODE_REWARD_RESPONSE53_3,RewardCallback);
            AppNet.main.addCMD(ProtoID.LIVENESS_INFO_UPDATE_MSG_53_2, UpdateLivenessInfo);
            AppNet.main.addCMD(ProtoID.LIVENESS_INFO_MSG_53_1, LivenessInfo);

            AppNet.main.addCMD(ProtoID.REWARD_FIND_INFO_MSGS_118_1, RewardFindAllInfoMsgs);
            AppNet.main.addCMD(ProtoID.REWARD_FIND_OneInfo_MSGS_118_2, RewardFindOneInfoMsgs);
            AppNet.main.addCMD(ProtoID.REWARD_FIND_OneKEYPRICE_INFO_MSGS_118_3, RewardFindOneKeyAllPriceInfoMsgs);
            AppNet.main.addCMD(ProtoID.REWARD_FIND_OneKEYFind_INFO_MSGS_118_4, RewardFindOneKeyAllInfoMsgs);
            AppNet.main.addCMD(ProtoID.REWARD_FIND_UpdatePushCoin_INFO_MSGS_118_5, Fun_118_5);

        }

        public void Request53_8()
        {
            // Asks for activity status. The reply is handled by Fun_53_8.
            MemoryStream stream = Module_53.write_53_8();
            AppNet.gameNet.send(stream);
        }

        public void Fun_53_8(INetData data)
        {
            LivenessActivityStatusMsg_53_8 msg = new LivenessActivityStatusMsg_53_8();
            
            msg.read(data.GetMemoryStream());
            // The parsed message goes to ExperienceMode, while LimitActFastModel only receives an
            // argument-less notification.
            Singleton<ExperienceMode>.Instance.UpdateState(msg);
            Singleton<LimitActFastModel>.Instance.UpdateMsg_53_8();
        }
        /// <summary>
        /// 扫荡
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isMultiples"></param>
        /// <param name="count"></param>
        public void Sweep(uint id, int isMultiples, ushort count)
        {
            // isMultiples is narrowed to a byte, so values above 255 wrap, e.g. 256 becomes 0.
            MemoryStream stream = Module_53.write_53_7(id,(byte)isMultiples,count);
            AppNet.gameNet.send(stream);
        }

        void Fun_53_7(INetData data)
        {
            LivenessQuicklyFinishMsg_53_7 msg = new LivenessQuicklyFinishMsg_53_7();
            msg.read(data.GetMemoryStream());
            // Reply to Sweep. A nonzero code is shown through ErrorCodeManager.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {

            }
        }

        void Fun_53_6(INetData data)
        {
            LivenessDailyRewardMsg_53_6 msg = new LivenessDailyRewardMsg_53_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                // Code 5301 also notifies ExperienceMode after the error is shown. On success, the
                // reward id goes to UpdateDailyRewardMsgs. The request is Send_53_6.
                if (msg.code == 5301)
                {
                    Singleton<ExperienceMode>.Instance.UpdateError();
                }
            }
            else
            {
                Singleton<ExperienceMode>.Instance.UpdateDailyRewardMsgs(msg.id);
            }
         }

        /// <summary>
        /// 升级圣魂结果返回
        /// </summary>
        /// <param name="receiveData"></param>
        void UpgradeCallBack(INetData data)
        {
            LivenessGodStoneUpgradeMsg_53_5 msg = new LivenessGodStoneUpgradeMsg_53_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // After a successful upgrade, god stone info is requested again through 53_4.
                GetGodStoneInfo();
            }
        }

        void SummonBossNextTime(INetData data)
        {
            SummonBossNextTimeMsg_47_9 msg = new SummonBossNextTimeMsg_47_9();
            msg.read(data.GetMemoryStream());
            // The boss timing list is handed to ExperienceMode unchanged.
            Singleton<ExperienceMode>.Instance.SummonBossNextTime(msg.list);
        }

        #region  活动

        void LivenessInfo(INetData data)
        {
            LivenessInfoMsg_53_1 msg = new LivenessInfoMsg_53_1();
            msg.read(data.GetMemoryStream());

            // Full info here and incremental updates in UpdateLivenessInfo both reach
            // ExperienceMode first. CActivityMode is notified afterwards.
            Singleton<ExperienceMode>.Instance.LivenessInfo(msg);

            com.game.module.test.Singleton<Assets.Scripts.com.game.module.CActivity.CActivityMode>.Instance.UpdateLivenessInfo();
        }

        void UpdateLivenessInfo(INetData data)
        {

            LivenessInfoUpdateMsg_53_2 msg = new LivenessInfoUpdateMsg_53_2();
            msg.read(data.GetMemoryStream());

            Singleton<ExperienceMode>.Instance.UpdateLivenessInfo(msg);

            com.game.module.test.Singleton<Assets.Scripts.com.game.module.CActivity.CActivityMode>.Instance.UpdateLivenessInfo();
        }

        void RewardCallback(INetData data)
        {
            LivenessGetRewardMsg_53_3 msg = new LivenessGetRewardMsg_53_3();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The reward id from a successful reply goes to ExperienceMode. GetReward sends
                // the matching request.
                Singleton<ExperienceMode>.Instance.RewardCallback(msg.id);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion


        public void GetInfo()
        {
            MemoryStream stream = Module_53.write_53_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// The reward id is a ushort for 53_3, while Send_53_6 takes a uint.
        /// </summary>
        public void GetReward(ushort id)
        {
            MemoryStream stream = Module_53.write_53_3(id);
            AppNet.gameNet.send(stream);
        }

        public void RewardFindInfoMsgs()
        {
            MemoryStream stream = Module_118.write_118_1();
            AppNet.gameNet.send(stream);
        }
        void RewardFindAllInfoMsgs(INetData data)
        {
            RewardFindInfoMsg_118_1 msg = new RewardFindInfoMsg_118_1();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Only a zero code passes the whole message on. The request is RewardFindInfoMsgs.
                Singleton<ExperienceMode>.Instance.UpdateMsg_118_1(msg);
            
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        public void RewardFindSingle(byte id, byte num)
        {
            // The third writer argument is always 0 from this method.
            MemoryStream stream = Module_118.write_118_2(id, num, 0);
            AppNet.gameNet.send(stream);
        }
        void RewardFindOneInfoMsgs(INetData data)
        {
            RewardFindSingleFindMsg_118_2 msg = new RewardFindSingleFindMsg_118_2();
            msg.read(data.GetMemoryStream());


            if (msg.code == 0)
            {
                Singleton<ExperienceMode>.Instance.UpdateMsg_118_2(msg);
                // The success notice is shown after ExperienceMode has been updated.
                com.game.Public.Message.MessageManager.Show("找回成功");
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void RewardFindOneKeyInfoMsgs()
        {
            MemoryStream stream = Module_118.write_118_3();
            AppNet.gameNet.send(stream);
        }
        void RewardFindOneKeyAllPriceInfoMsgs(INetData data)
        {
            RewardFindOneKeyInfoMsg_118_3 msg = new RewardFindOneKeyInfoMsg_118_3();
            msg.read(data.GetMemoryStream());

            // Price info is forwarded without any code check. RewardFindOneKeyInfoMsgs is its
            // request.
            Singleton<ExperienceMode>.Instance.RewardFindOneKeyAllPriceInfoMsgsMode(msg.costInfo);
        }
        public void RewardFindOneKeyAll(byte moneyType)
        {
            // moneyType is passed through unchanged. The result arrives at
            // RewardFindOneKeyAllInfoMsgs.
            MemoryStream stream = Module_118.write_118_4(moneyType);
            AppNet.gameNet.send(stream);
        }
        void RewardFindOneKeyAllInfoMsgs(INetData data)
        {
            RewardFindOneKeyFindMsg_118_4 msg = new RewardFindOneKeyFindMsg_118_4();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                // Only the reward part of a successful one-key reply is forwarded.
                Singleton<ExperienceMode>.Instance.RewardFindOneKeyAllInfoMsgs(msg.reward);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        void Fun_118_5(INetData receiveData)
        {
            RewardFindPushCoinMsg_118_5 msg = new RewardFindPushCoinMsg_118_5();
            msg.read(receiveData.GetMemoryStream());

            // The pushed value is forwarded without any request from this class.
            Singleton<ExperienceMode>.Instance.UpdateMsg_118_5(msg.value);
        }
        public void GetGodStoneInfo()
        {
            MemoryStream stream = Module_53.write_53_4();
            AppNet.gameNet.send(stream);
        }

        public void UpgradeStone()
        {
            MemoryStream stream = Module_53.write_53_5();
            AppNet.gameNet.send(stream);
        }


        /// <summary>
        /// Requests the daily reward for id. The reply is handled by Fun_53_6.
        /// </summary>
        public void Send_53_6(uint id)
        {
            MemoryStream stream = Module_53.write_53_6(id);
            AppNet.gameNet.send(stream);
        }

    }
}
