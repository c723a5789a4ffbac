using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Activity;
using Proto;

namespace com.game.module.LoginAward
{
    /// <summary>
    /// 每日签到: the sign-in info (29_3) — which days of the month are signed, whether today can be
    /// signed, the milestone rewards claimed and the download gift. Signing and claiming go out as
    /// 29_4 (option 1 signs a day, 2 claims a milestone); a good reply asks for the info again.
    /// </summary>
    public class LoginAwardMode : BaseMode<LoginAwardMode>
    {
        public readonly int UPDATE_SIGN = 1;
        public readonly int UPDATE_GETSIGNREAWARD = 2;
        public readonly int UPDATE_SPLIT_REWARD = 3;

        public GiftSignInfoMsg_29_3 signInfo;

        /// <summary>
        /// Today's day of the month, 0 before the first info.
        /// </summary>
        public int SignDay
        {
            get { return signInfo != null ? signInfo.day : 0; }
        }

        /// <summary>
        /// 1: today can be signed.
        /// </summary>
        public int SignStatus
        {
            get { return signInfo != null ? signInfo.status : 0; }
        }

        /// <summary>
        /// The download gift is claimed.
        /// </summary>
        public bool SplitStatus
        {
            get { return signInfo != null && signInfo.splitStatus; }
        }

        public void ApplySignInfo()
        {
            AppNet.gameNet.send(Module_29.write_29_3());
        }

        /// <summary>
        /// Signs day (today, or an earlier unsigned day as a make-up).
        /// </summary>
        public void ApplyGetSignAward(ushort day)
        {
            AppNet.gameNet.send(Module_29.write_29_4(1, day));
        }

        /// <summary>
        /// Claims the download gift (a welfare gift by id).
        /// </summary>
        public void ApplyDownloadGift(uint giftId)
        {
            AppNet.gameNet.send(Module_29.write_29_46(giftId));
        }

        public void UpdateSignInfo(GiftSignInfoMsg_29_3 msg)
        {
            bool splitChanged = SplitStatus != msg.splitStatus;
            signInfo = msg;
            ShowTips = SignStatus == 1 && !IsSigned(SignDay) || HasMilestoneToGet();
            DataUpdate(UPDATE_SIGN);
            if (splitChanged)
            {
                DataUpdate(UPDATE_SPLIT_REWARD);
            }
        }

        /// <summary>
        /// A sign or claim went through: the info is asked for again.
        /// </summary>
        public void UpdateSignResult()
        {
            DataUpdate(UPDATE_GETSIGNREAWARD);
            ApplySignInfo();
        }

        public bool IsSigned(int day)
        {
            return signInfo != null && day > 0 && day <= 32 && (signInfo.fatalism & (1u << (day - 1))) != 0;
        }

        /// <summary>
        /// 已签到天数
        /// </summary>
        public int GetSignDays()
        {
            int count = 0;
            uint bits = signInfo != null ? signInfo.fatalism : 0;
            while (bits != 0)
            {
                count += (int)(bits & 1);
                bits >>= 1;
            }
            return count;
        }

        /// <summary>
        /// Whether the milestone of day signed days is claimed.
        /// </summary>
        public bool IsGetDayAward(ushort day)
        {
            return signInfo != null && day > 0 && day <= 32 && (signInfo.rewardState & (1u << (day - 1))) != 0;
        }

        /// <summary>
        /// Opens the sign-in page when today is still to be signed or a milestone waits.
        /// </summary>
        public void OpenActivityOpenHint()
        {
            if (ShowTips)
            {
                Singleton<ActivityView>.Instance.OpenView(ActivityView.ActivityType.Award);
            }
        }

        private bool HasMilestoneToGet()
        {
            List<SysSignReward> list = BaseDataMgr.instance.GetDataListByType<SysSignReward>();
            int signDays = GetSignDays();
            return list.Exists(o => signDays >= o.day && !IsGetDayAward((ushort)o.day));
        }
    }
}
