/*
 * Holds the seven-day gift state as the last full GiftSevenDayAchieveMsg_29_63 snapshot in Info.
 * The control's incremental messages patch that snapshot in place and then raise UPDATE_IINFO or
 * UPDATE_DAILY_REWARD so that views can redraw. Every update method returns early while Info is
 * still null, so anything arriving before the first snapshot is dropped. ShowTips and IsOpen are
 * derived from the same snapshot.
 */
using System.Collections.Generic;
using com.game.module.test;
using Proto;
using PCustomDataType;
using System;
using com.game.module.Experience;

namespace com.game.module.GiftSevenDay
{
    class GiftSevenDayMode : BaseMode<GiftSevenDayMode>
    {
        /// <summary>
        /// 成就信息
        /// </summary>
        public const byte UPDATE_IINFO=1;
        /// <summary>
        /// 每日奖励信息
        /// </summary>
        public const byte UPDATE_DAILY_REWARD = 2;
        public override bool ShowTips
        {
            get
            {
                // True if at least one achievement has unclaimed ids in doList and a type no
                // greater than openDays. For example, with openDays 3, a type-5 entry with pending
                // ids does not count.
                if (Info == null) return false;
                bool show = false;
                foreach (PAchieve p in Info.list)
                {
                    if (p.doList.Count > 0&&p.type<= Info.openDays) show = true;
                }
                return show;
            }
        }

        public bool IsOpen
        {
            get {
                // Open only while the level gate passes, a snapshot exists and openDays is below
                // 8.
                return OpenLevelLimitManager.CheckOpenState(286) && Info != null && Info.openDays < 8;
            }
        }

        public GiftSevenDayAchieveMsg_29_63 Info { get; private set; }

        /// <summary>
        /// Replaces the whole snapshot. It then refreshes the activity button and raises both
        /// update codes, because the achievement list and the daily rewards may both have changed.
        /// </summary>
        public void OnInfo(GiftSevenDayAchieveMsg_29_63 msg)
        {
            Info = msg;
            Singleton<ExperienceMode>.Instance.UpdateActBtn(286, IsOpen);
            DataUpdateWithParam(UPDATE_IINFO, Info);
            DataUpdateWithParam(UPDATE_DAILY_REWARD, Info);
        }

        public void UpdateInfo(GiftSevenDayUpdateMsg_29_65 msg)
        {
            if (Info == null) return;
            // Entries are matched on type and subtype together. An unmatched pair is added as a
            // new entry, so the list grows instead of dropping the update.
            PAchieve pv = Info.list.Find(p => p.type == msg.type && p.subtype == msg.subtype);
            if (pv == null)
            {
                pv = new PAchieve();
                pv.type = msg.type;
                pv.subtype = msg.subtype;
                pv.doList = msg.doList;
                pv.n = msg.n;
                Info.list.Add(pv);
            }
            else
            {
                pv.doList = msg.doList;
                pv.n = msg.n;
            }
            DataUpdateWithParam(UPDATE_IINFO, Info);
        }

        public void UpdateDailyReward(GiftSevenDayDailyRewardUpdateMsg_29_67 msg)
        {
            if (Info == null) return;
            // A day missing from the snapshot is ignored; days are never added here.
            PSevenDayDailyReward pv = Info.dailyReward.Find(p => p.day == msg.day);
            if (pv == null) return;
            pv.n = msg.n;
            pv.state = msg.rewardState;
            DataUpdateWithParam(UPDATE_DAILY_REWARD, Info);
        }

        public void UpdateReward(ushort id)
        {
            if (Info == null) return;
            // Only the first achievement whose doList holds the id is changed. If no entry holds
            // it, no event is raised.
            PAchieve pv = Info.list.Find(p => p.doList.Contains(id));
            if (pv != null)
            {
                pv.doList.Remove(id);
                pv.doneList.Add(id);
                DataUpdateWithParam(UPDATE_IINFO, Info);
            }
        }

        /// <summary>
        /// Called after a successful daily claim. The matching day's state is set to 2 and the
        /// daily-reward views are notified.
        /// </summary>
        public void OnGetDailyReward(byte days)
        {
            if (Info == null) return;
            PSevenDayDailyReward pv = Info.dailyReward.Find(p => p.day == days);
            pv.state = 2;
            DataUpdateWithParam(UPDATE_DAILY_REWARD, Info);
        }
    }
}
