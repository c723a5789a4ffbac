/*
 * Holds client-side state for the lucky roulette: the activity list, queued single-draw results,
 * server logs per activity and a short reward log kept per activity. GiftLuckyRouletteControl
 * fills this state from server messages, views read it, and changes are announced through
 * DataUpdateWithParam with the constants below. Several members key on currRouletteVO.id, so an
 * activity must be selected and must already have a rewardLogDic entry. StartRandomLogInterval
 * loads random-name data, back-fills generated log entries for the time that has passed, and then
 * keeps adding one entry per interval through a self-rescheduling timer.
 */
using System.Collections.Generic;
using Proto;
using System;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.GiftLuckyRoulette {
    public class GiftLuckyRouletteMode : BaseMode<GiftLuckyRouletteMode> {
        /// <summary>
        /// 礼品抽奖活动信息列表
        /// </summary>
        public List<PCustomDataType.PLuckyRoulette> infoList = new List<PCustomDataType.PLuckyRoulette>();
        /// <summary>
        /// 礼品抽奖结果列表
        /// </summary>
        public List<Proto.GiftLuckyRouletteOpenMsg_29_36> rewardList = new List<GiftLuckyRouletteOpenMsg_29_36>();
        /// <summary>
        /// 日志列表
        /// </summary>
        public Dictionary<uint, List<PCustomDataType.PLuckyRouletteLog>> dicLog = new Dictionary<uint, List<PCustomDataType.PLuckyRouletteLog>>();

        /// <summary>
        /// The result most recently taken out by GetNextReward.
        /// </summary>
        public GiftLuckyRouletteOpenMsg_29_36 currReward;

        public PCustomDataType.PLuckyRoulette currRouletteVO;
        public bool IsJumpAnima;

        /// <summary>
        /// Event ids passed to DataUpdateWithParam.
        /// </summary>
        public const int INFO_LIST_UPDATE = 1001;
        public const int INFO_UPDATE = 1002;
        public const int ROULETTE_OPEN = 1003;
        public const int UPDATE_REWARD_LOG = 1004;
        public const byte UPDATE_LOG = 5;
        public const byte UPDATE_REWARD_GET = 6;
        /// <summary>
        /// Caps how many entries each reward log keeps, and how many entries a single back-fill may
        /// add.
        /// </summary>
        public const int LOG_NUM_MAX = 4;
        public const int Linshi_LUNPAN = 4;

        public bool IsOpen { get { return OpenLevelLimitManager.CheckOpenState(198); } }

        /// <summary>
        /// Returns 0 rather than throwing while infoList is null.
        /// </summary>
        public int ActivityNum { get { return infoList == null ? 0 : infoList.Count; } }

        public Dictionary<uint, List<RouletteRewardLogVO>> rewardLogDic = new Dictionary<uint, List<RouletteRewardLogVO>>();
        Dictionary<uint, float> randomLogTimeDic = new Dictionary<uint, float>();

        /// <summary>
        /// Linear search; returns null when no activity has that id.
        /// </summary>
        public PCustomDataType.PLuckyRoulette GetRouletteVOByID(uint id) {
            foreach (var item in infoList) {
                if (item.id == id) {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes and returns the oldest queued result and also remembers it in currReward;
        /// returns null when the queue is empty.
        /// </summary>
        public Proto.GiftLuckyRouletteOpenMsg_29_36 GetNextReward() {
            if (rewardList.Count > 0) {
                currReward = rewardList[0];
                rewardList.RemoveAt(0);
                return currReward;
            }
            return null;
        }

        /// <summary>
        /// Scans from the last reward down and returns the highest index whose goods id and count
        /// both match. For rewards [A×1, B×2, A×1], searching for A×1 returns 2; with no match it
        /// returns -1.
        /// </summary>
        public int getRewardIndexById(PCustomDataType.PLuckyRoulette pvo, uint goodsid, uint num) {
            int count = pvo.reward.Count;
            while (--count > -1) {
                if (pvo.reward[count].id == goodsid && pvo.reward[count].count == num) {
                    return count;
                }
            }
            return -1;
        }

        public PCustomDataType.PGoodsSimple RandomReward() {
            if (currRouletteVO != null) {
                // The int overload of Random.Range excludes its upper bound, so index falls in
                // 0..Count-1.
                int index = UnityEngine.Random.Range(0, currRouletteVO.reward.Count);
                return currRouletteVO.reward[index];
            }
            return null;
        }

        /// <summary>
        /// Relies on Func_29_34 having created the list for the current activity id.
        /// </summary>
        public List<RouletteRewardLogVO> rewardLogList { get { return rewardLogDic[currRouletteVO.id]; } }

        float RandomLogInterval { get { return DifferentManager.instance.GiftLuckyRouletteRandomTime(); } }
        /// <summary>
        /// Time of the last generated batch for the current activity; 0 means none has been
        /// generated yet.
        /// </summary>
        float lastRandomLogTime { get { if (randomLogTimeDic.ContainsKey(currRouletteVO.id)) {
                return randomLogTimeDic[currRouletteVO.id];
            }
            return 0; } set { randomLogTimeDic[currRouletteVO.id] = value; } }

        public override bool ShowTips {
            get {
                if (infoList == null) {
                    return false;
                }
                foreach (var item in infoList) {
                    // The tip shows when any activity has free draws, or has remaining count and a
                    // type other than 4.
                    if ((item.count > 0 && item.type != 4) || item.free > 0) {
                        return true;
                    }
                }
                return false;
            }
        }
        public void StartRandomLogInterval() {
            StopRandomLogInterval();
            // Log generation waits for the name data to load, because AddRandomLog draws random
            // names from it.
            Singleton<login.rolecreate.RoleRandomNameMode>.Instance.LoadRandomNameData(() => {
                if (lastRandomLogTime == 0) {
                    AddRandomLog(LOG_NUM_MAX);
                } else {
                    // Back-fills one entry for each interval that has passed. With a 10 s interval
                    // and 35 s elapsed, num is 3; after 100 s it is 10, capped to 4.
                    int num = (int)((Time.realtimeSinceStartup - lastRandomLogTime) / RandomLogInterval);
                    if (num > 0) {
                        num = Math.Min(num, LOG_NUM_MAX);
                        AddRandomLog(num);
                    } else {
                        // No full interval has passed, so the view is only refreshed from the
                        // existing log.
                        DataUpdateWithParam(UPDATE_REWARD_LOG);
                    }
                }
                // Runs once after one interval. UpdateRandomLog then schedules itself again, which
                // keeps the chain going.
                vp_Timer.In(RandomLogInterval, UpdateRandomLog, 1);
            });
        }

        void UpdateRandomLog() {
            AddRandomLog();
            vp_Timer.In(RandomLogInterval, UpdateRandomLog, 1);
        }

        public void StopRandomLogInterval() {
            // StartRandomLogInterval calls this first, so restarting does not stack a second
            // chain.
            vp_Timer.CancelAll("UpdateRandomLog");
        }

        void AddRandomLog(int num = 1) {
            while (--num > -1) {
                // The displayed name keeps the first and last characters of a random name with one
                // to three " *" between them; for example, "ABC" may become "A * * C".
                string firstName = Singleton<login.rolecreate.RoleRandomNameMode>.Instance.getRandomName(UnityEngine.Random.Range(1, 3), 0);
                string tx = string.Empty;
                for (int i = 0; i < UnityEngine.Random.Range(1, 4); i++) {
                    tx += " *";
                }
                tx += " ";
                string name = firstName.Substring(0, 1) + tx + firstName.Substring(firstName.Length - 1, 1);
                var goods = RandomReward();
                AddLog(name, goods.id, goods.count);
            }
            // Stamped after the batch, so the next start back-fills only from this point.
            lastRandomLogTime = Time.realtimeSinceStartup;
            DataUpdateWithParam(UPDATE_REWARD_LOG);
        }

        public void AddLog(string playerName, uint goodsID, uint num) {
            // Drops the oldest entries so that the list holds LOG_NUM_MAX after the add. A list of
            // 4 loses 1 entry, then grows back to 4.
            if (rewardLogList.Count >= LOG_NUM_MAX) {
                rewardLogList.RemoveRange(0, rewardLogList.Count - LOG_NUM_MAX + 1);
            }
            RouletteRewardLogVO vo = new RouletteRewardLogVO();
            vo.playerName = playerName;
            vo.goodsID = goodsID;
            vo.num = num;
            rewardLogList.Add(vo);
        }

        internal void UpdateLog(uint id, List<PCustomDataType.PLuckyRouletteLog> list) {
            // Replaces the stored server log for that activity and raises UPDATE_LOG.
            dicLog[id] = list;
            DataUpdateWithParam(UPDATE_LOG);
        }
    }
}
