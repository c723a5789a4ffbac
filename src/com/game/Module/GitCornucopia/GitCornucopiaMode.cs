/*
 * Holds client data for two gift activities: the cornucopia activity (messages 29_70 and 29_71)
 * and the consecutive recharge or consumption activity (29_74 and 29_75). From that data it
 * derives whether each activity is open and whether its red dot should show. Each Update method
 * stores or patches the data, recomputes a red-dot flag by scanning only the first entry of the
 * message's list, and raises DataUpdate with one of the byte codes declared below. Views such as
 * GitRechargeView switch on those codes to decide what to redraw.
 */
using com.game.data;
using Proto;
using com.game.module.test;
using com.game.module.SystemData;
using System.Collections.Generic;
using PCustomDataType;
namespace com.game.module.GitCornucopia
{
    class GitCornucopiaMode : BaseMode<GitCornucopiaMode>
    {
        //聚宝盆-更新信息
        public const byte UPDATE_IINFO = 1;
        //聚宝盆-更新领取状态
        public const byte UPDATE_REWARD = 2;

        //连充豪礼-更新信息
        public const byte UPDATE_RECHARGE = 4;
        //连充豪礼-更新领取状态
        public const byte UPDATE_RECHARGE_REWARD = 5;


        //*********聚宝盆相关***********

        private bool Showbtn_giftcornucopiaHHHd = false;
        /// <summary>
        /// Latest cornucopia info message, null until the first UpdateInfo; its list[0] is the only
        /// entry the properties and red-dot checks read.
        /// </summary>
        public GiftCornucopiaInfoMsg_29_70 m_Info;

        //聚宝盆活动是否开启
        public override bool ShowTips
        {
            // The activity counts as open when data exists, the list is non-empty and the first
            // entry's time is above 0.
            get
            {
                bool show = false;
                if (m_Info != null
                    && m_Info.list.Count > 0
                    && m_Info.list[0].time > 0)
                {
                    show = true;
                }
                else
                {
                    show = false;
                }
                return show;
            }
        }

        public bool IsOpen
        {
            get
            {
                return ShowTips;
            }
        }

        /// <summary>
        /// Stores the message and raises UPDATE_IINFO before recomputing the red dot, so a listener
        /// that reads ShowGitCornucopiaHHHd during that event sees the previous value. Each key is
        /// a threshold on value, and the red dot shows when some reached threshold has not been
        /// claimed yet. Example: value 500, keys 100, 300 and 1000, indexGet holding 100: key 300
        /// is reached and absent from indexGet, so the flag becomes true.
        /// </summary>
        public void UpdateInfo(GiftCornucopiaInfoMsg_29_70 msg)
        {
            m_Info = msg;
            DataUpdate(UPDATE_IINFO);

            //显示红点
            if (msg.list.Count > 0)
            {
                List<PKeyList> key_list = m_Info.list[0].indexList;
                for (int i = 0; i < key_list.Count; i++)
                {
                    uint key = key_list[i].key;
                    // List.Find returns 0 when the key is not in indexGet, so a result of 0 counts
                    // as unclaimed.
                    if (m_Info.list[0].value >= key
                        && m_Info.list[0].indexGet.Find(o => o == key) <= 0)
                    {
                        Showbtn_giftcornucopiaHHHd = true;
                        return;
                    }
                }
            }

            Showbtn_giftcornucopiaHHHd = false;
        }

        /// <summary>
        /// Records the claimed index on every entry whose id matches, then recomputes the red dot
        /// the same way as UpdateInfo. Here the event is raised after the flag is set. It reads
        /// m_Info.list[0], so it relies on UpdateInfo having stored a non-empty list.
        /// </summary>
        public void UpdateReward(GiftCornucopiaRewardMsg_29_71 msg)
        {
            foreach (PGiftCornucopiaInfo info in m_Info.list)
            {
                if (info.id == msg.id)
                {
                    info.indexGet.Add(msg.index);
                }
            }

            //显示红点
            List<PKeyList> key_list = m_Info.list[0].indexList;
            for (int i = 0; i < key_list.Count; i++)
            {
                uint key = key_list[i].key;
                if (m_Info.list[0].value >= key
                    && m_Info.list[0].indexGet.Find(o => o == key) <= 0)
                {
                    Showbtn_giftcornucopiaHHHd = true;
                    DataUpdate(UPDATE_IINFO);
                    return;
                }
            }
            Showbtn_giftcornucopiaHHHd = false;
            DataUpdate(UPDATE_IINFO);
        }

        //*********连充豪礼相关***********
        private bool Showbtn_giftrechargeHHHd = false;
        /// <summary>
        /// Latest recharge gift message; only list[0] is read, both here and by GitRechargeView.
        /// </summary>
        public GiftRechargeGiftMsg_29_74 m_RechargeInfo;


        //连充豪礼活动是否开启
        public bool ShowRechargeOTips
        {
            // The activity counts as open while the server timestamp is before the first entry's
            // endTime.
            get
            {
                bool show = false;
                if (m_RechargeInfo != null
                    && m_RechargeInfo.list.Count > 0
                    && ServerTime.Instance.Timestamp < m_RechargeInfo.list[0].endTime)
                {
                    show = true;
                }
                else
                {
                    show = false;
                }
                return show;
            }

        }

        public bool IsRechargeOpen
        {
            get
            {
                return ShowRechargeOTips;
            }
        }

        //显示红点
        public bool ShowGitCornucopiaHHHd
        {
            get
            {
                return Showbtn_giftcornucopiaHHHd;
            }
        }

        //连充豪礼红点
        public bool ShowGitRechargeHHHd
        {
            get
            {
                return Showbtn_giftrechargeHHHd;
            }
        }

        /// <summary>
        /// The red dot shows when any gift of any day has state 1, which GitRechargeView treats as
        /// claimable (0 means not reached, and any other value means claimed). As in UpdateInfo,
        /// the event goes out before the flag is recomputed.
        /// </summary>
        public void UpdateRecharge(GiftRechargeGiftMsg_29_74 msg)
        {
            m_RechargeInfo = msg;
            DataUpdate(UPDATE_RECHARGE);
            //显示红点
            if (msg.list.Count > 0)
            {
                List<PRechargeGiftDay> list = msg.list[0].list;
                foreach (PRechargeGiftDay pr in list)
                {
                    for (int i = 0; i < pr.list.Count; i++)
                    {
                        if (pr.list[i].state == 1)
                        {
                            Showbtn_giftrechargeHHHd = true;
                            return;
                        }
                    }
                }
            }
            Showbtn_giftrechargeHHHd = false;
        }

        /// <summary>
        /// Marks the claimed gift as state 2 within the day found by msg.type, then rescans all
        /// days for gifts still in state 1. UPDATE_RECHARGE_REWARD is raised only after the flag is
        /// set.
        /// </summary>
        public void UpdateRechargeReward(GiftRechargeGiftRewardMsg_29_75 msg)
        {
            PRechargeGiftDay info = GetRechargeInfo(msg.type);
            foreach (PRechargeGiftIndex gift in info.list)
            {
                if (gift.index == msg.index)
                {
                    gift.state = 2;
                }
            }

            //显示红点
            List<PRechargeGiftDay> list = m_RechargeInfo.list[0].list;
            foreach (PRechargeGiftDay pr in list)
            {
                for (int i = 0; i < pr.list.Count; i++)
                {
                    if (pr.list[i].state == 1)
                    {
                        Showbtn_giftrechargeHHHd = true;
                        DataUpdate(UPDATE_RECHARGE_REWARD);
                        return;
                    }
                }
            }
            Showbtn_giftrechargeHHHd = false;
            DataUpdate(UPDATE_RECHARGE_REWARD);
        }

        /// <summary>
        /// Linear search of the first entry's days; returns null when there is no data or no day
        /// matches.
        /// </summary>
        public PRechargeGiftDay GetRechargeInfo(int day)
        {
            if (m_RechargeInfo != null
                && m_RechargeInfo.list.Count > 0)
            {
                List<PRechargeGiftDay> list = m_RechargeInfo.list[0].list;
                foreach (PRechargeGiftDay info in list)
                {
                    if (info.day == day)
                    {
                        return info;
                    }
                }
            }
            return null;
        }
    }
}
