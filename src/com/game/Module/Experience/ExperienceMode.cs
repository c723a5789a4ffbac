/*
 * Holds the client-side state of the daily activity and liveness system and answers the questions
 * the activity panels ask of it. Server messages arrive through LivenessInfo, UpdateLivenessInfo,
 * UpdateState and the UpdateMsg_118 and RewardFind handlers. These overwrite the shared Infos,
 * RewardInfo, activityList and find-back caches, then raise one of the UPDATE_ codes through
 * DataUpdate so listeners can redraw. Query methods combine those caches with static config
 * tables, the player's level and the server timestamp to decide whether an activity is open,
 * finished, how it sorts, or whether it earns a red dot. OpenExperieItem turns a clicked activity
 * id into navigation, a scene change or a panel, sometimes behind a confirmation dialog. Many
 * methods reach the shared state through Singleton<ExperienceMode>.Instance instead of this, so
 * they assume one live instance.
 */
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using com.game.module.WorldLeader;
using System.Linq;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using Com.Game.Module.BOSS;
using Assets.Scripts.com.game.module.Task;
using com.game.module.StarMaze;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Tips;
using com.game.autoroad;
using Com.Game.Module.Activity;
using com.game.module.main;
using com.game.module.map;
using com.game.module.Task;
using Com.Game.Module.Copy;
using Com.Game.Module.Guild;
using Com.Game.Module.Guild.GuildBoss;
using com.game.Public.Message;
using com.game.module.Quiz;
using com.game.Public.Rules;
using Com.Game.Module.LevelingPlace;
using com.game.module.Team;
using com.u3d.bases.display;
using Assets.Scripts.com.game.utils.Tile;
using Com.Game.Module.CommonNewItemsAlert;

namespace com.game.module.Experience
{
    /// <summary>
    /// Uses the inherited DataUpdate and DataUpdateWithParam to announce every state change, always
    /// tagged with one of the integer codes declared just below.
    /// </summary>
    public class ExperienceMode : BaseMode<ExperienceMode>
    {
        /// <summary>
        /// Codes handed to DataUpdate. Listeners can tell updates apart only by these values, so a
        /// new code must not reuse a value already in this list.
        /// </summary>
        public const int UPDATE_EXPERIENCE_BTN_STATE = 1;
        public const int UPDATE_LIVENESS = 2;
        public const int UPDATE_REWARD = 3;
        public const int UPDATE_MONEY = 4;
        public const int UPDATE_FINDBACK = 69904;

        

        public const int UPDATE_RewardFindAllInfoMsgs = 5;
        public const int UPDATE_RewardFindOneInfoMsgs = 6;
        public const int UPDATE_RewardFindOneKeyAllPriceInfoMsgs = 7;
        public const int UPDATE_RewardFindOneKeyAllInfoMsgs = 8;
        public const int UPDATE_GODSTONE = 9;
        public const int UPDATE_DAILYREWARD = 10;
        public const int UPDATE_ERROR = 11;
        public const int UPDATE_LIMITACT = 12;

        public const int UPDATE_COSTITEMTIPS = 20;//新增红勾判断更新

        /// <summary>
        /// Switch read by IsShowCountRemainTips and CheckHaveActOpen. While it is false, both
        /// report no red dot whatever the cached data says.
        /// </summary>
        public bool m_isShowActivityRedPoint = true;

        public const int dailyTaskId_worldLeader = 117;//1-5 世界Boss
        public const int dailyTaskId_arenaMain = 18;//1-7 竞技场
        public const uint ADD_ARENA_TIMES = 1901;
        public const int dailyTaskId_zuoqiDungeon = 441;//1-3 祭坛
        public const int dailyTaskId_yulingDungeon = 442;//1-3异灵生成器
        public SysDailyActivityVo TaskDailyActivityVo;//当前活动信息
        public uint StoneActivity;//圣灵碎片对应活动id
        public uint StoneNeed;//需要给几个碎片

        /// <summary>
        /// Scratch reference to the liveness tier table, reloaded on every CheckCanGetReward call.
        /// </summary>
        private List<SysLivenessVo> ls;

        public uint[] dailyLivenessLimits = new uint[] { 18u, 280u, 53u, 62u, 281u, 141u };
        /// <summary>
        /// Backing store for OnlyClicks, filled lazily by its getter.
        /// </summary>
        private Dictionary<int, bool> OnlyClickitems = new Dictionary<int, bool>();
        /// <summary>
        /// Backing store for dailyXianshiLimitHhhds, filled lazily by its getter.
        /// </summary>
        private Dictionary<int, bool> XianShiitems = new Dictionary<int, bool>();
        /// <summary>
        /// Ids whose open-hint popup has already been shown by OpenActivityOpenHintView. Clear()
        /// does not empty it, so each id pops up at most once for the life of this instance.
        /// </summary>
        public Dictionary<int, SysDailyActivityVo> ActivityDic = new Dictionary<int, SysDailyActivityVo>();
        /// <summary>
        /// Returned by CheckActRedPoint when the first open activity it finds is a limited one.
        /// </summary>
        public bool onceRedPoint_XSHD = true;
        public Dictionary<int, bool> OnlyClicks
        {
            get
            {
                // Once the dictionary holds exactly four entries it is returned untouched.
                if (OnlyClickitems.Count == 4)
                {
                    return OnlyClickitems;
                }
                // The two default keys are seeded only while the dictionary is empty. Entries
                // added elsewhere are kept as they are for any other count.
                if (OnlyClickitems.Count == 0)
                {
                    OnlyClickitems.Add(74, true);
                    OnlyClickitems.Add(178, true);
                }
                return OnlyClickitems;
            }
        }
 
        protected override void InitMode()
        {
            base.InitMode();
            // The subscription exists so that OnReceiveMode can drop the openedActivityList cache
            // when function-open flags change.
            Singleton<ActivityMode>.Instance.AddListener(OnReceiveMode);
        }
        void OnReceiveMode(object send, int code)
        {
            if (send == Singleton<ActivityMode>.Instance)
            {

                switch (code)
                {
                    case ActivityMode.CLOSE_FUN_CHANGED:
                        // Setting the cache to null makes the next RemoveCloseItem call rebuild
                        // the list from config with the current isFuncOpen results.
                        openedActivityList = null;
                        break;

                }

            }
        }
        /// <summary>
        /// Read by IsShowCountRemainTips. Any entry at all counts as an outstanding activity for
        /// the red dot.
        /// </summary>
        public List<int> notCompletedActivityList = new List<int>();

        public Dictionary<int,bool> dailyXianshiLimitHhhds
        {
            get 
            {
                // Returned untouched once it holds exactly nine entries.
                if (XianShiitems.Count == 9)
                {
                    return XianShiitems;
                }
                if (XianShiitems.Count == 0) 
                 {
                     // Stores RobberIsOpen as it is at the first read. This getter never refreshes
                     // it, so later changes to RobberIsOpen are not reflected in the stored value.
                     XianShiitems.Add(138, Singleton<GuildMode>.Instance.RobberIsOpen);
                 }
                
                return XianShiitems;
            } 
        }

        /// <summary>
        /// Linear search of the crontab table by id. Returns an empty string when no row matches.
        /// </summary>
        public string GetActivityName(int actId) {

            SysCrontabActivity vo = BaseDataMgr.instance.GetDataListByType<SysCrontabActivity>().Find(delegate(SysCrontabActivity i)
            {
                return i.id == actId;
            });

            return vo != null ? vo.name : string.Empty;
        }

        /// <summary>
        /// Returns whole seconds until the running activity ends, clamped at zero. GetActStatus
        /// returns only a status whose window contains the current timestamp, so an activity that
        /// is not running, or not listed, yields 0.
        /// </summary>
        public int GetActivityRemainTimeInt(int key) {
            PActivityStatus status = GetActStatus(key, true);

            if (status == null) {
                return 0;
            }

            int time = (int)(status.endTime - ServerTime.Instance.Timestamp);

            if (time < 0) {
                time = 0;
            }

            return time;
        }

        /// <summary>
        /// Formats the time left as zero-padded minutes and seconds, with no hour field. For
        /// example 125 seconds gives "02:05", and 3725 seconds gives "62:05". A missing or
        /// not-running status gives "00:00".
        /// </summary>
        public string GetActivityRemainTime(int key, bool isKey)
        {
            PActivityStatus status = GetActStatus(key, isKey);

            if (status == null)
            {
                return "00:00";
            }
            int time = (int)(status.endTime - ServerTime.Instance.Timestamp);
            // Integer division and remainder truncate toward zero. A negative time therefore gives
            // a negative minute and a negative second.
            int minute = time / 60;
            int second = time % 60;
            if (time > 0)
            {
                return string.Format("{0}:{1}", (minute < 10 ? "0" + minute : minute.ToString()), (second < 10 ? "0" + second : second.ToString()));
            }
            else
            {
                // Traced example: time -75 gives minute -1 and second -15, so the result is
                // "-01:-15". Time 0 gives "-00:-00".
                minute = UnityEngine.Mathf.Abs(minute);
                second = UnityEngine.Mathf.Abs(second);
                return string.Format("-{0}:-{1}", (minute < 10 ? "0" + minute : minute.ToString()), (second < 10 ? "0" + second : second.ToString()));
            }
        }
        /// <summary>
        /// Set only by LivenessInfo and UpdateLivenessInfo from the server's value.
        /// CheckCanGetReward compares tier thresholds against it.
        /// </summary>
        public ushort CurLivenessValue
        {
            get;
            private set;
        }
        public bool limitActHasOpening = false;
        public bool limitActSeeOnceOrMore = false;
        /// <summary>
        /// Tier id most recently confirmed by RewardCallback, kept for listeners of UPDATE_REWARD.
        /// </summary>
        public ushort GetRewardId
        {
            get; 
            private set;
        }
        /// <summary>
        /// Reset to 0 by UpdateCheckLimitActOpeningState when no limited activity is running any
        /// more.
        /// </summary>
        public int CurActivityTipsShowedIndex;
        public string NextOpenTime_Weapon_BOSS { get; private set; }
        public string NextOpenTime_Fashion_BOSS { get; private set; }
        public string NextOpenTime_Random_BOSS { get; private set; }
        /// <summary>
        /// Written by CheckLimitActOpeningState. It keeps its last value when nothing is running,
        /// and UpdateCheckLimitActOpeningState depends on that to clean up the activity that just
        /// ended.
        /// </summary>
        public uint CurActivityId;
        /// <summary>
        /// Earliest end timestamp among the running limited activities, or 0 when none is running.
        /// UpdateCheckLimitActOpeningEnd polls it.
        /// </summary>
        public uint CurEndTime;
        /// <summary>
        /// Config rows whose function is open, built lazily by RemoveCloseItem. OnReceiveMode drops
        /// it on CLOSE_FUN_CHANGED.
        /// </summary>
        private List<SysDailyActivityVo> openedActivityList;
        /// <summary>
        /// Crontab rows without not_show == 1, built once by CheckIsShow. Nothing in this class
        /// rebuilds it.
        /// </summary>
        private List<SysCrontabActivity> openedCrontabList;
       
         
        /// <summary>
        /// Resets only the daily-task and limited-activity flags. Infos, activityList, ShowList,
        /// ActivityDic and the find-back caches keep their contents.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            DailyTaskHHHD = false;
            limitActSeeOnceOrMore = false;
            limitActHasOpening = false;
        }
        /// <summary>
        /// True when some liveness tier has a threshold (unikey) at or below the current value and
        /// its id is not yet in RewardInfo. Example: value 60, tiers 20, 40 and 80, RewardInfo
        /// holding 20. Tier 40 qualifies, so the result is true. A value of 0 returns false at once
        /// without reading the table.
        /// </summary>
        public bool CheckCanGetReward()
        {
            if (CurLivenessValue <= 0)
            {
                return false;
            }
            ls = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();
            foreach (SysLivenessVo vo in ls)
            {
                if (vo.unikey <= CurLivenessValue && !RewardInfo.ContainsKey(Convert.ToUInt16(vo.unikey)))
                {
                    return true;
                }
            }
            return false;
        }

        public bool ActTogIsShowTip()
        {
            // Tab-level tip: a claimable liveness tier or a running limited activity.
            return CheckCanGetReward() || CheckHaveActOpen();
        }

        public bool IsShowTips
        {
            // The overall red dot is true if any one of six sources is true: a claimable tier, a
            // running limited activity, find-back availability, a daily task awaiting reward, the
            // limited-activity-open flag, or unseen cost items.
            get { return CheckCanGetReward() || CheckHaveActOpen() || isshowFindBackTips || DailyTaskHHHD || Singleton<ExperienceMode>.Instance.limitActHasOpening || costItemTips(); }
        }

        bool _isShowed = false;
        /// <summary>
        /// The setter always raises UPDATE_COSTITEMTIPS, even when the value does not change, so
        /// listeners re-evaluate costItemTips.
        /// </summary>
        public bool isShowed
        {
            set {
                _isShowed = value;
                DataUpdate(UPDATE_COSTITEMTIPS);
            }
            get { return _isShowed; }
        }
        public bool costItemTips()
        {
            // Once the player has seen the tip, it stays off until isShowed is set back to false.
            if (isShowed)
                return false;
            // Copy and world-leader counts must be positive. The dark-boss count only has to
            // differ from zero.
            return Singleton<CopyMode>.Instance.CostItemNum > 0 || Singleton<WorldLeaderMode>.Instance.CostItemNum > 0 || Singleton<DarkBossModel>.Instance.CostItemNum != 0;
        }

        public bool IsOpen
        {
            get { return OpenLevelLimitManager.CheckOpenState((int)FunctionOpenConst.HuoDong, false); }
        }

        public bool IsShowCountRemainTips {
            get {
                // The red dot is suppressed entirely while the master switch is off.
                if (m_isShowActivityRedPoint) {
                    return notCompletedActivityList.Count != 0;
                }

                return false;
            }
        }

        /// <summary>
        /// Walks the opened activity list in config order, and the first open entry decides the
        /// result. A limited activity answers with onceRedPoint_XSHD and a normal one with true.
        /// With no open entry the result is false.
        /// </summary>
        public bool CheckActRedPoint() {
            List<SysDailyActivityVo> vos = GetActList();

            for (int i = 0; i < vos.Count; i++) {
                if (CheckIsOpen(vos[i])) {
                    if (vos[i].is_limit == 1) {
                        return onceRedPoint_XSHD;
                    }

                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Panel ids that CheckIsCopy treats as dungeon panels.
        /// </summary>
        private int[] copyPanelId = new int[] { (int)FunctionOpenConst.WorldBoss, (int)FunctionOpenConst.TheFallOfLuther, (int)FunctionOpenConst.CrystalCrisisOfLight, (int)FunctionOpenConst.DarkCrystalCrisis, (int)FunctionOpenConst.EliteInstance3 };
        private bool CheckIsCopy(int panelid)
        {
            if (copyPanelId.Contains(panelid))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Crontab rows whose function is open, narrowed by CheckIsShow to rows that are not hidden
        /// and have a server status entry.
        /// </summary>
        public List<SysCrontabActivity> GetActLimitList() {
            return RemoveCloseItem(BaseDataMgr.instance.GetDataListByType<SysCrontabActivity>().
                FindAll(delegate(SysCrontabActivity i) {
                    return GameConfig.isFuncOpen((int)i.id);
                }));
        }

        /// <summary>
        /// Scans the shown limited activities that meet the level requirement and have a server
        /// status inside its window. It sets CurActivityId to the last match in scan order and
        /// CurEndTime to the smallest end time. Example: two running matches ending at 1000 and 900
        /// give CurEndTime 900, while CurActivityId is whichever matched last. The return value is
        /// CurEndTime, so 0 means nothing is running.
        /// </summary>
        uint CheckLimitActOpeningState()
        {
            // Must be reset first, because the loop treats 0 as "no end time yet" when it picks
            // the minimum.
            CurEndTime = 0;
            List<SysCrontabActivity> limitActList = GetActLimitList();

            if (null == limitActList)
                return 0;
            for (int index = 0; index < limitActList.Count; index++)
            {
                // The level gate uses the crontab row's id. The status match below uses its key.
                bool isActLevelSatisfied = OpenLevelLimitManager.GetOpenLevel((int)limitActList[index].id) <= MeVo.instance.Level;
                if (isActLevelSatisfied)
                {
                    for (int i = 0; i < Singleton<ExperienceMode>.Instance.activityList.Count; i++)
                    {

                        if (Singleton<ExperienceMode>.Instance.activityList[i].id == limitActList[index].key)
                        {
                            uint timeBegin = Singleton<ExperienceMode>.Instance.activityList[i].startTime;
                            uint timeEnd = Singleton<ExperienceMode>.Instance.activityList[i].endTime;
                            // Start is inclusive and end is exclusive. An activity stops counting
                            // as running at the exact second of endTime.
                            if (timeBegin <= ServerTime.Instance.Timestamp && timeEnd > ServerTime.Instance.Timestamp)
                            {
                                CurActivityId = Singleton<ExperienceMode>.Instance.activityList[i].id;
                                if (CurEndTime == 0)
                                    CurEndTime = timeEnd;
                                else
                                    CurEndTime = CurEndTime < timeEnd? CurEndTime : timeEnd;
                            }
                        }
                    }
                }
            }

            return CurEndTime;
        }

        /// <summary>
        /// Returns the shared cached list itself. Callers that remove items must copy it first, as
        /// GetActList_main does.
        /// </summary>
        public List<SysDailyActivityVo> GetActList() {
            return RemoveCloseItem();
        }

        /// <summary>
        /// Keeps only task-style entries (show_task 1) that are level-open and not exhausted. An
        /// entry with can_add nonzero survives even when exhausted. Example with totalTimes 0:
        /// limit 3 and count 3 with can_add 0 is removed. With totalTimes 5 and count 3 it is kept,
        /// because totalTimes overrides the config limit.
        /// </summary>
        public List<SysDailyActivityVo> GetActList_main()
        {
            // ToList makes a new list, so the RemoveAt calls below never change the cached
            // openedActivityList.
            List<SysDailyActivityVo> datas = GetActList().ToList();
            if (null != datas)
            {
                // Iterates backward so each RemoveAt shifts only entries already visited.
                for (int i = datas.Count - 1; i >= 0; i--)
                {
                    if (datas[i].show_task == 1)
                    {
                        bool actOpenState = Singleton<ExperienceMode>.Instance.CheckActivityIsOpen(datas[i]);
                        if (actOpenState)
                        {
                            bool lvOK = datas[i].level <= MeVo.instance.Level;
                            if (lvOK)
                            {
                                uint actKey = (uint)datas[i].id;
                                // An entry with no server progress record passes the exhaustion
                                // check and stays in the list.
                                if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(actKey))
                                {
                                    PLiveness vo1 = Singleton<ExperienceMode>.Instance.Infos[actKey];
                                    //是否已经完成，且不可重复完成
                                    if (vo1.totalTimes > 0)
                                    {
                                        if (vo1.count >= vo1.totalTimes && (datas[i].can_add == 0))
                                        {
                                            datas.RemoveAt(i);
                                        }
                                    }
                                    else if (vo1.count >= datas[i].limit && (datas[i].can_add == 0))
                                    {
                                        datas.RemoveAt(i);
                                    }
                                }
                            }
                            else
                            {
                                datas.RemoveAt(i);
                            }
                        }
                        else
                        {
                            //不开启的不显示
                            datas.RemoveAt(i);
                        }
                        
                    }
                    else
                    {
                        //不是任务的全部移除
                        datas.RemoveAt(i);
                    }
                    
                }
                return datas;
            }
            
            return null;
        }

        /// <summary>
        /// Lazily filters the daily activity table by GameConfig.isFuncOpen and caches the result
        /// until OnReceiveMode clears it.
        /// </summary>
        public List<SysDailyActivityVo> RemoveCloseItem() {
            if (openedActivityList == null)
                openedActivityList = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>().
                    FindAll(delegate(SysDailyActivityVo i) {
                        return GameConfig.isFuncOpen(i.id);
                    });
            return openedActivityList;
        }

        /// <summary>
        /// Keeps only rows for which CheckIsShow, run against the row's key, is true.
        /// </summary>
        public List<SysCrontabActivity> RemoveCloseItem(List<SysCrontabActivity> datas) {
            return datas.FindAll(delegate(SysCrontabActivity g) {
                return CheckIsShow((int)g.key);
            });
        }

        /// <summary>
        /// 获取活动开启时间
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public string GetActivityTime(SysCrontabActivity vo) {

            // Server times, when present, override the config start time. Example with no status:
            // start 20:00 and last_time 1800 give "20:00 ~ " followed by GetTimeHhmm(73800), since
            // 20*3600 + 0*60 + 1800 = 73800.
            PActivityStatus status = GetPActivityStatus(vo.key);
            int startHour = (int)vo.start_hour;
            int startMin = (int)vo.start_min;
            // The end values start as the start values. If the server sends no endTime they stay
            // equal, and the equality check below then derives the end from last_time.
            int endHour = (int)vo.start_hour;
            int endMin = (int)vo.start_min;

            if (status != null && status.startTime != 0) {
                DateTime time1 = TimeUtil.GetTime(status.startTime);

                    startHour = time1.Hour;
                    startMin = time1.Minute;


                if (status.endTime != 0) {
                    time1 = TimeUtil.GetTime(status.endTime);

                    endHour = time1.Hour;
                    endMin = time1.Minute;
                }
            }

            // Pads minutes to two digits. Example: 5 becomes "05" and 0 becomes "00".
            string start_min = startMin == 0 ? "00" : startMin < 10 ? "0" + startMin.ToString() : startMin.ToString();
            string end_min = endMin == 0 ? "00" : endMin < 10 ? "0" + endMin : endMin.ToString();

            if (status != null) {
                // Equal start and end mean no usable end time came from the server, so the end is
                // computed from the start plus the config duration in seconds.
                if (endHour == startHour && endMin == startMin) {
                    return (startHour < 10 ? "0" + startHour : startHour.ToString()) + ":" + start_min + " ~ " + TimeUtil.GetTimeHhmm(startHour * 60 * 60 + startMin * 60 + (int)vo.last_time);
                }
                return (startHour < 10 ? "0" + startHour : startHour.ToString()) + ":" + start_min + " ~ " + (endHour < 10 ? "0" + endHour : endHour.ToString()) + ":" + end_min;

            } 
            // Without a server status, both ends come from config.
            return (startHour < 10 ? "0" + startHour : startHour.ToString()) + ":" + start_min + " ~ " + TimeUtil.GetTimeHhmm(startHour * 60 * 60 + startMin * 60 + (int)vo.last_time);
        }

        /// <summary>
        /// Returns the first status with a matching key whatever its time window. GetActStatus, by
        /// contrast, returns only a status that is running now.
        /// </summary>
        public static PActivityStatus GetPActivityStatus(uint key) {
            for (int i = 0; i < Singleton<ExperienceMode>.Instance.activityList.Count; i++) {
                if (Singleton<ExperienceMode>.Instance.activityList[i].id == key) {
                    return Singleton<ExperienceMode>.Instance.activityList[i];
                }
            }

            return null;
        }

        void CheckIsOpen()
        {
        }

        /// <summary>
        /// 判断是否已完成 后台数据更新可能需要点时间， 活动结束但可能未获取到当前次数最新数据
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public int SortCompare(SysDailyActivityVo l, SysDailyActivityVo r)
        {
            // Missing progress records become null. The reward comparison below handles each null
            // and non-null combination separately.
            PLiveness left = Infos.ContainsKey((uint)l.id) ? Infos[(uint)l.id] : null;
            PLiveness right = Infos.ContainsKey((uint)r.id) ? Infos[(uint)r.id] : null;

            if (left == null)
            {
                // When both records are null, or when a reward is pending on neither side, control
                // falls through to the later tie-breakers.
                if (right != null && right.isReward == 1)
                {
                    return 1;
                }
            } else if (right == null) {
                if (left.isReward == 1) {
                    return -1;
                }
            } else {
                bool leftReward = left.isReward == 1;
                bool rightReward = right.isReward == 1;

                // An activity with a pending reward (isReward 1) sorts before one without.
                if (leftReward == true && rightReward == false) {
                    return -1;
                }

                if (leftReward == false && rightReward == true) {
                    return 1;
                }
            }


            // Finished activities sink below unfinished ones.
            if (CheckIsEnd(l) && !CheckIsEnd(r))
            {
                return 1;
            }
            if (CheckIsEnd(r) && !CheckIsEnd(l))
            {
                return -1;
            }

            // Activities whose value has reached the config max sink below the others.
            if (CheckIsMax(l) && !CheckIsMax(r))
            {
                return 1;
            }
            if (CheckIsMax(r) && !CheckIsMax(l))
            {
                return -1;
            }
            // Open activities sort before closed ones. This step is reached only when the finished
            // and maxed checks did not separate the pair.
            bool L_isOpen = CheckIsOpen(l);
            bool R_isOpen = CheckIsOpen(r);

            if (L_isOpen)
            {
                if (!R_isOpen)
                {
                    return -1;
                }
            }
            else
            {
                if (R_isOpen)
                {
                    return 1;
                }
            }


            // Among limited activities, those listed in MainTopRightView's open id list come
            // first. A listed limited entry also beats a normal entry, and an unlisted limited
            // entry falls below a normal one.
            if (l.is_limit == 1) {
                if (MainTopRightView.Instance.openActivityIdList.Contains(l.id))
                {
                    if (r.is_limit == 0 || (r.is_limit == 1 && !MainTopRightView.Instance.openActivityIdList.Contains(r.id)))
                    {
                        return -1;
                    }
                }
                else {
                    if (r.is_limit == 0 || (r.is_limit == 1 && MainTopRightView.Instance.openActivityIdList.Contains(r.id)))
                    {
                        return 1;
                    }
                }
            }
            // Mirror of the block above, taken when only the right side is limited or the left
            // side gave no verdict.
            if (r.is_limit == 1)
            {
                if (MainTopRightView.Instance.openActivityIdList.Contains(r.id))
                {
                    if (l.is_limit == 0 || (l.is_limit == 1 && !MainTopRightView.Instance.openActivityIdList.Contains(l.id)))
                    {
                        return 1;
                    }
                }
                else if (l.is_limit == 0 || (l.is_limit == 1 && MainTopRightView.Instance.openActivityIdList.Contains(l.id)))
                {
                    return -1;
                }
            }

            // Activities locked by level go last, and among locked ones the lower open level comes
            // first. Example at player level 30: open levels 40 and 35 compare as 40 against 35,
            // so the 35 one sorts first.
            int lctLevel = OpenLevelLimitManager.GetOpenLevel(l.id);
            int rctLevel = OpenLevelLimitManager.GetOpenLevel(r.id);
            if (lctLevel > MeVo.instance.Level)
            {
                if (rctLevel > MeVo.instance.Level)
                {
                    return lctLevel.CompareTo(rctLevel);
                }
                return 1;
            }
            if (rctLevel > MeVo.instance.Level)
            {
                return -1;
            }

            // An info string of exactly "0" sorts before any other info value.
            if ("0" == l.info)
            {
                if ("0" != r.info)
                    return -1;
            }
            else
            {
                if ("0" == r.info)
                    return 1;
            }

            // Final tie-breaker is the config order field, ascending.
            return l.order.CompareTo(r.order);
        }

        /// <summary>
        /// An activity counts as finished only when its config limit is positive and its server
        /// count has reached the cap. The cap is totalTimes when that is positive, otherwise the
        /// config limit. Example: limit 5, totalTimes 3, count 3 gives true. Limit 0 gives false
        /// whatever the count.
        /// </summary>
        bool CheckIsEnd(SysDailyActivityVo vo)
        {
            if (Singleton<ExperienceMode>.Instance.Infos == null)
            {
                return false;
            }


            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
            {
                PLiveness info = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
                int count = info.count;
                int value = info.value;
                if (info.totalTimes > 0)
                {
                    if (vo.limit > 0 && info.count >= info.totalTimes)
                    {
                        return true;
                    }
                }
                else if (vo.limit > 0 && info.count >= vo.limit)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when a positive config max has been reached by the server value. Example: max 100
        /// and value 120 give true. Max 0 never counts.
        /// </summary>
        bool CheckIsMax(SysDailyActivityVo vo)
        {
            if (Singleton<ExperienceMode>.Instance.Infos == null)
            {
                return false;
            }


            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
            {
                PLiveness info = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
                if (vo.max > 0 && info.value >= vo.max)
                {
                    return true;
                }
            }
            return false;
        }

        #region 接收数据
        /// <summary>
        /// Builds display strings for boss types 1 and 2. Other types are ignored, and a type
        /// absent from the list keeps its previous string.
        /// </summary>
        public void SummonBossNextTime(List<PSummonNextTime> list)
        {
            foreach (PSummonNextTime vo in list)
            {
                if (vo.bossType == 1)
                {
                    NextOpenTime_Weapon_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_300"), vo.hour, vo.min);
                }
                else if (vo.bossType == 2)
                {
                    NextOpenTime_Fashion_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_400"), vo.hour, vo.min);
                }
            }
        }

        /// <summary>
        /// 活动开放状态判断
        /// </summary>
        /// <param name="dailyVo">活动</param>
        /// <returns>是否开启状态</returns>
        public bool CheckActivityIsOpen(SysDailyActivityVo dailyVo)
        {
            // Only the level requirement is checked here. Time windows are not considered.
            bool actLevelOpen = OpenLevelLimitManager.GetOpenLevel(dailyVo.id) <= MeVo.instance.Level;

            return actLevelOpen;
        }

        /// <summary>
        /// Turns the server timestamp into an hour and minute of the day after shifting it by 28800
        /// seconds. It then picks the first entry in list order whose born time is still ahead.
        /// Example: (time + 28800) % 86400 = 50430 gives hour 14 and minute 0. An entry at 14:30 is
        /// then chosen and the loop stops.
        /// </summary>
        public void BossRandomNextTime(List<PRandomBoss> list)
        {
            int time = ServerTime.Instance.Timestamp;
            int offsetMin = 28800;
            int day = 86400;
            int temp = (time + offsetMin) % day;
            int hour = temp / 3600;
            int min = (temp % 3600) / 60;

            foreach (PRandomBoss vo in list)
            {
                if (hour < vo.bornHour || (hour == vo.bornHour && min < vo.bornMin))
                {
                    NextOpenTime_Random_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_500"), vo.bornHour, vo.bornMin);
                   
                    break;
                }
                else
                {
                    // When an entry has already passed, the text falls back to list[0]'s time. A
                    // later entry can still replace it before the loop ends. An empty list leaves
                    // the previous string in place.
                    NextOpenTime_Random_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_600"), list[0].bornHour, list[0].bornMin);
                }
            }
        }

        /// <summary>
        /// Per-activity server progress keyed by activity id. LivenessInfo replaces the whole
        /// dictionary, so a reference held elsewhere goes stale after a full refresh.
        /// </summary>
        public Dictionary<uint, PLiveness> Infos = new Dictionary<uint, PLiveness>();
		
		public bool VanityInvasion;
		public uint ChangeMapShowActivitId;

        /// <summary>
        /// Used as a set of claimed tier ids. Every entry added in this class has the value 1.
        /// </summary>
        public Dictionary<ushort, byte> RewardInfo = new Dictionary<ushort, byte>();
         
        /// <summary>
        /// Order matters. Infos and RewardInfo are rebuilt before CheckDailyTaskHHHD reads them,
        /// and before listeners are told through UPDATE_LIVENESS. Dictionary.Add throws if msg.info
        /// or msg.rewardInfo contains the same id twice.
        /// </summary>
        public void LivenessInfo(LivenessInfoMsg_53_1 msg)
        {
            CurLivenessValue = msg.value;
            Singleton<ExperienceControl>.Instance.GetGodStoneInfo();
            Infos = new Dictionary<uint, PLiveness>();
            RewardInfo = new Dictionary<ushort, byte>();
            foreach(PLiveness vo in msg.info)
            {
                Infos.Add(vo.id, vo);
            }

            foreach (ushort id in msg.rewardInfo)
            {
                RewardInfo.Add(id, 1);
            }
            CheckDailyTaskHHHD();
            DataUpdate(UPDATE_LIVENESS);
            checkQiPqoTips();
        }

        public bool DailyTaskHHHD { get; private set;}

        /// <summary>
        /// Sets DailyTaskHHHD when any opened activity has a pending reward (isReward 1) in Infos.
        /// It stops at the first such entry.
        /// </summary>
        void CheckDailyTaskHHHD()
        {
            DailyTaskHHHD = false;
            List<SysDailyActivityVo> list = Singleton<ExperienceMode>.Instance.GetActList();
            if (null != list)
            {
                foreach (var vo in list)
                {
                    if (Infos.ContainsKey((uint)vo.id))
                    {
                        var info = Infos[(uint)vo.id];
                        if (info.isReward == 1)
                        {
                            DailyTaskHHHD = true;
                            return;
                        }
                    }
                }
            }
        }

        public uint isGetRewardId;
        /// <summary>
        /// Inserts or overwrites a single progress record. Unlike LivenessInfo it leaves RewardInfo
        /// untouched, and it also refreshes the task navigator after notifying listeners.
        /// </summary>
        public void UpdateLivenessInfo(LivenessInfoUpdateMsg_53_2 msg)
        {
            CurLivenessValue = msg.value;
            if (Infos.ContainsKey(msg.info.id))
            {
                Infos[msg.info.id] = msg.info;
            }
            else
            {
                Infos.Add(msg.info.id, msg.info);
            }

            CheckDailyTaskHHHD();

            DataUpdate(UPDATE_LIVENESS);

            Singleton<TaskNavigator>.Instance.SetAllTask();
            checkQiPqoTips();
        }

        /// <summary>
        /// Stores the liveness coin total on the player and raises UPDATE_MONEY.
        /// </summary>
        public void UpdateMoney(uint value)
        {
            MeVo.instance.livenessCoin = value;
            DataUpdate(UPDATE_MONEY);
        }

        /// <summary>
        /// The ContainsKey guard keeps a repeated confirmation from throwing on Dictionary.Add.
        /// GetRewardId is still updated and listeners are still notified.
        /// </summary>
        public void RewardCallback(ushort id)
        {
            GetRewardId = id;
            if (!RewardInfo.ContainsKey(id))
            {
                RewardInfo.Add(id, 1);
            }
            DataUpdate(UPDATE_REWARD);
        }
        private List<int> list_activityId = new List<int>();
        public void Add_list_activityId(int type)
        {
        }
        
        
        /// <summary>
        /// Dispatches a clicked activity or panel id. The checks run in order: the UGDFirst
        /// shortcut, then ids inside the task-type range, then the switch, with the default case
        /// opening the guide panel for that id.
        /// </summary>
        public void OpenExperieItem(int type)
        {
	// When the player has an Exp task, UGDFirst navigates to that task and returns. Otherwise it
	// falls through to the checks below.
	if(type == (int)FunctionOpenConst.UGDFirst){
            TaskVo vo2 = Singleton<TaskModel>.Instance.GetTaskVoByType(TaskType.Exp);
            if (null != vo2)
            {
                Singleton<TaskNavigator>.Instance.OnClickTask(TaskType.Exp);
                return;
            }
	}
            // Both ends of the range are inclusive. type minus TASK_IDTYPE is cast to a TaskType.
            // Example: TASK_IDTYPE + 2 navigates to the TaskType whose value is 2.
            if ((type >= GuideCons.TASK_IDTYPE && type <= GuideCons.TASK_IDTYPE + Enum.GetValues(typeof(TaskType)).Length))
            {
                // The OpenActivity task type needs an existing Exp task. Without one, only a
                // message is shown and the view stays open.
                if (type - GuideCons.TASK_IDTYPE == (int)TaskType.OpenActivity && Singleton<TaskModel>.Instance.GetTaskVoByType(TaskType.Exp) == null)
                {
                    MessageManager.Show(LanguageManager.GetWord("UIGuideConst_500"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    Singleton<TaskNavigator>.Instance.OnClickTask((TaskType)(type - GuideCons.TASK_IDTYPE));
                    Singleton<ExperienceView>.Instance.CloseView();
                }
                return;
            }
        	switch (type)
        	{
			case (int)FunctionOpenConst.KongLongTown3:
			case (int)FunctionOpenConst.KongLongTown4:
				Singleton<CopyMainView>.Instance.OpenNavView(type, CopyType.Common);
            break;
			case (int)FunctionOpenConst.Family:
                // Entering the guild map needs the family function open and a non-zero guildId.
                // When guildId is 0 a message is shown. When the function is closed but the player
                // has a guild, nothing happens.
                if (OpenLevelLimitManager.CheckOpenState((int)FunctionOpenConst.Family, true) && MeVo.instance.guildId != 0)
                {
                    Singleton<MapMode>.Instance.changeScene(GuildMode.guildMapId, true, 0, 0, 0, null, false, false, true);
                }
                else if (MeVo.instance.guildId == 0)
                {
                    MessageManager.Show("还没加入家族", MessageManager.ShowType.NORMAL);
                }
                break;
			case (int)FunctionOpenConst.FirePalace3:
                Singleton<MapMode>.Instance.changeScene(GuildMode.guildMapId, true, 0, 0, 0, null, false, false, true);
                break;
			case (int)FunctionOpenConst.TrialTower:
                // The guide id opened depends on whether the current map id is 37101.
                if (MapParser.Instance.MapId == 37101)
                    UIGuideConst.openByUIGuideID(GuideCons.OPEN_TRIALTOWER);
                else
                    UIGuideConst.openByUIGuideID(type);
                break;
			case (int)FunctionOpenConst.Quiz:
                // The quiz scene is entered only while the quiz is ready or started. Otherwise an
                // error message is shown.
                if (Singleton<QuizMode>.Instance.IsReady || Singleton<QuizMode>.Instance.IsStart)
                {
                    // When CheckShowQuitTips returns true, a confirmation dialog has been shown
                    // with the scene change passed as its callback, and this method returns at
                    // once. When it returns false, the scene change runs directly below.
                    if (CheckShowQuitTips(delegate() {
                        Singleton<MapMode>.Instance.changeScene(40003, true, 5, 1.5f, 0, null, false, false, true);
                    }))
                    {
                        return;
                    }
                    Singleton<MapMode>.Instance.changeScene(40003, true, 5, 1.5f, 0, null, false, false, true);
                }
                else
                {
                    MessageManager.ShowError(LanguageManager.GetWord("ExperienceMode_200"));
                }
                break;
			case (int)FunctionOpenConst.HornsOfConquest:
				Singleton<ChallengeTheLordsView>.Instance.OpenView(global::ChallengeTheLordsView.SubType.PersonRank);
				break;
			case (int)FunctionOpenConst.LandLordsFood:
				Singleton<DungeonBossView>.Instance.OpenView((int)FunctionOpenConst.LandLordsFood);
                break;
			case (int)FunctionOpenConst.SilkRoad:
                // Same deferral pattern as the quiz case. OnSilkRoad runs either as the dialog
                // callback or directly.
                if (CheckShowQuitTips(delegate()
                {
                    OnSilkRoad(type);
                }))
                {
                    return;
                }
                OnSilkRoad(type);
                break;
			case (int)FunctionOpenConst.StarMaze:
                // Opens the star-maze activity view when StarMazeMode's ShowTips is true,
                // otherwise the rules window for this id.
                if (Singleton<StarMazeMode>.Instance.ShowTips)
                {
                    Singleton<StarMazeActivityView>.Instance.OpenView();
                }
                else
                {
                    RulesView.instance.ShowWindow(type);
                }
                break;
			case (int)FunctionOpenConst.RowsmanBattle1:
                UIGuideConst.openByUIGuideID(type);
                break;
			case (int)FunctionOpenConst.EliteInstanceEntrance:
                // Both entrance ids open navigation panel 280. Only the CopyType differs: Elite
                // here, Hard for the hero entrance.
                Singleton<CopyMainView>.Instance.OpenNavView(280, CopyType.Elite);
                break;
			case (int)FunctionOpenConst.HeroInstanceEntrance:
                Singleton<CopyMainView>.Instance.OpenNavView(280, CopyType.Hard);
                break;
			case (int)FunctionOpenConst.TeamInstance:
                // Same dialog deferral as the quiz case, with OnLevelPlace as the action.
                if (CheckShowQuitTips(delegate() {
                    OnLevelPlace();
                }))
                {
                    return;
                }
                OnLevelPlace();
                break;
			case (int)FunctionOpenConst.Englishappeared:
                Singleton<ExperienceView>.Instance.CloseView();
                UIGuideConst.openByUIGuideID2(type);
                break;
			case 7:
			case 423:
                UIGuideConst.openByUIGuideID2(type);
                break;
			case (int)FunctionOpenConst.EliteInstance3:
                Singleton<CopyMainView>.Instance.OpenNavView((int)FunctionOpenConst.EliteInstance3, CopyType.Common);
                break;
			case (int)FunctionOpenConst.EliteInstance4:
                UIGuideConst.openByUIGuideID(type);
                break;
			default:
                UIGuideConst.openByUIGuideID(type);
                break;
        	}
        }
        /// <summary>
        /// Does nothing when there is no leveling-place message. With time left, a player in a team
        /// must confirm leaving it before the scene change, while a solo player is moved straight
        /// away. With no time left, only a message is shown.
        /// </summary>
        private void OnLevelPlace() {
            if (Singleton<LevelingPlaceMode>.Instance.Levelmsg != null) {
                if (Singleton<LevelingPlaceMode>.Instance.Levelmsg.time > 0) {
                    if (Singleton<TeamMode>.Instance.MyTeamInfo != null) {

                        ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ExperienceMode_900"),
              "OK_CANCEL", delegate()
                          {
                              Singleton<ExperienceView>.Instance.CloseView();
                              Singleton<TeamControl>.Instance.QuitTeam();
                              Singleton<MapMode>.Instance.changeScene(60020, false, 0, 0, 0, null, false, false, true);
                          }, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"), 0);
                    }
                    else {
                        Singleton<ExperienceView>.Instance.CloseView();
                        Singleton<MapMode>.Instance.changeScene(60020, false, 0, 0, 0, null, false, false, true);
                    }
                }
                else {
                    MessageManager.Show(LanguageManager.GetWord("ExperienceMode_800"), MessageManager.ShowType.NORMAL);
                }
            }
        }

        /// <summary>
        /// Opens the panel, then starts auto-pathing to the start NPC configured for this id. The
        /// NPC's target coordinates come from a different source depending on whether the player is
        /// already on that NPC's map.
        /// </summary>
        private void OnSilkRoad(int type) {
            Singleton<CommonMode>.Instance.OpenPanel(type);
            SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)type);
            SysNpcVo npcVo = BaseDataMgr.instance.GetDataById<SysNpcVo>(vo.start_npc);
            ushort x = 0;
            ushort y = 0;
            if(MeVo.instance.mapId == npcVo.mapid)
            {
                // On the same map the NPC's live display object is used. Its world x and z are
                // multiplied by 5 and truncated to ushort. Example: x 12.4 gives 62.
                BaseDisplay bd = new RunPathVo(npcVo.mapid, 0, 0, npcVo.npcId.ToString(),RunPathVo.RESOURCE_TYPE_NPC,1,false).GetDisplay();
                UnityEngine.Transform trans = bd.gameObject.transform;
                x = (ushort)(trans.position.x * 5);
                y = (ushort)(trans.position.z * 5);
            }
            else
            {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(npcVo.mapid);
            // On another map the first number of the map's resource string selects the map data.
            // Its elements are searched for an entry of itemType 4 whose id equals the NPC id.
            int[][] ints = StringUtils.GetArrayStringToInt2(mapVo.resource);
            MapDataVo mapDataVo = BaseDataMgr.instance.GetMapDataVo((uint)ints[0][0]);
            foreach (MapElementVo element in mapDataVo.elements)
            {
                if (element.itemType == 4 && element.id == npcVo.npcId)
                {
                    x = (ushort)element.tx;
                    y = (ushort)element.ty;
                    // If no element matches, x and y stay 0 and auto-pathing is still requested
                    // with those values.
                    break;
                }
            }
            }
            Singleton<MainBottomView>.Instance.ShowAutoRoad(npcVo.mapid, x, y, true);
        }

        public void UpdateActBtn(int type, bool state)
        {
            // Wraps the id and state in an event object so listeners of
            // UPDATE_EXPERIENCE_BTN_STATE get both values.
            DataUpdateWithParam(UPDATE_EXPERIENCE_BTN_STATE, new ExperienceActBtnUpdateEvent(type, state));
        }
        #endregion

        #region 操作检测
       
        /// <summary>
        /// User-facing check. It shows a message and returns false when the level is too low or
        /// CheckTime finds no open window. The level check runs first, so only one message appears.
        /// </summary>
        public static bool CheckIsOpen(int id)
        {
            int level = OpenLevelLimitManager.GetOpenLevel(id);
            if (MeVo.instance.Level < level)
            {
                MessageManager.Show("等级不足", MessageManager.ShowType.NORMAL);
                return false;
            }
            if (!CheckTime(id))
            {
                MessageManager.Show(LanguageManager.GetWord("ExperienceMode_1000"), MessageManager.ShowType.NORMAL);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A level-qualified activity that is not limited (is_limit other than 1) is always open. A
        /// limited one also needs a time window from CheckTime.
        /// </summary>
        public static bool CheckIsOpen(SysDailyActivityVo vo)
        {
            int level = OpenLevelLimitManager.GetOpenLevel(vo.id);
            if (MeVo.instance.Level < level)
            {
                return false;
            }

            if (vo.is_limit != 1)
            {
                return true;
            }

            return CheckTime(vo.id);
        }

        /// <summary>
        /// Crontab rows need the level, then a running status matched by key through
        /// CheckTimeBykey.
        /// </summary>
        public static bool CheckIsOpen(SysCrontabActivity vo) {
            int level = OpenLevelLimitManager.GetOpenLevel((int)vo.key);
            if (MeVo.instance.Level < level) {
                return false;
            }
            return CheckTimeBykey(vo.key);
        }

        /// <summary>
        /// True only when the key has a crontab row not marked not_show, and the server has also
        /// sent a status with that id, whatever that status's time window.
        /// </summary>
        public bool CheckIsShow(int key) {
            if (openedCrontabList == null) {
                openedCrontabList = BaseDataMgr.instance.GetDataListByType<SysCrontabActivity>().FindAll(delegate(SysCrontabActivity vo) {
                    return vo.not_show != 1;
                });
            }
            SysCrontabActivity vo1 = openedCrontabList.Find(delegate(SysCrontabActivity g)
            {
                return g.key == key;
            });
            if (vo1 == null)
            {
                return false;
            }

            PActivityStatus s1 = activityList.Find(delegate(PActivityStatus o) {
                return o.id == key;
            });


            return s1 != null;
        }

        

        /// <summary>
        /// 限时活动检测
        /// </summary>
        /// <returns></returns>
        public static bool CheckTimeBykey(uint id)
        {
            bool isOpen = false;
            for (int i = 0; i < Singleton<ExperienceMode>.Instance.activityList.Count; i++)
            {
                if (Singleton<ExperienceMode>.Instance.activityList[i].id == id)
                {
                    // 2 wait 2秒误差，
                    if ((Singleton<ExperienceMode>.Instance.activityList[i].startTime <= ServerTime.Instance.Timestamp + 2) && Singleton<ExperienceMode>.Instance.activityList[i].endTime > ServerTime.Instance.Timestamp)
                    {
                        isOpen = true;
                    }
                }
            }

            return isOpen;
        }

        /// <summary>
        /// Start time of the first status with a matching id, or 0 when none matches.
        /// </summary>
        public uint GetLimitActBeginTime(uint id)
        {
            for (int i = 0; i < Singleton<ExperienceMode>.Instance.activityList.Count; i++)
            {
                if (Singleton<ExperienceMode>.Instance.activityList[i].id == id)
                {
                    return Singleton<ExperienceMode>.Instance.activityList[i].startTime;
                }
            }

            return 0;
        }

        /// <summary>
        /// 活动检测
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool CheckTime(int id)
        {
            if (id == 423)
            {
                SysMiscClient misc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1058);
                if (misc == null)
                {
                    return false;
                }
                DateTime serverTime = TimeUtil.GetServerDateTime();
                // num[0] lists allowed weekdays as DayOfWeek numbers, so Sunday is 0. num[1] and
                // num[2] hold the begin and end hour and minute.
                if (misc.num[0].Contains((uint)(serverTime.DayOfWeek)))
                {
                    uint beginHour = misc.num[1][0];
                    uint beginmin = misc.num[1][1];
                    uint endHour = misc.num[2][0];
                    uint endmin = misc.num[2][1];
                    DateTime beginTime = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, (int)(beginHour), (int)(beginmin), 0);
                    DateTime endTime = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, (int)(endHour), (int)(endmin), 0);
                    // Both ends are inclusive. Example: begin 20:00 and end 20:30 are open at
                    // 20:30:00, but not at 20:30:01.
                    return (beginTime <= serverTime) && (serverTime <= endTime);
                }
                else
                {
                    return false;
                }
            }

            bool isOpen = false;
            for (int i = 0; i < Singleton<ExperienceMode>.Instance.activityList.Count; i++)
            {
                if (Singleton<ExperienceMode>.Instance.activityList[i].actId == id)
                {
                    if ((Singleton<ExperienceMode>.Instance.activityList[i].startTime <= ServerTime.Instance.Timestamp) && Singleton<ExperienceMode>.Instance.activityList[i].endTime > ServerTime.Instance.Timestamp)
                    {
                        isOpen = true;
                    }
                }
            }
            return isOpen;
        }

        /// <summary>
        /// Returns the first status that is running now, matched by id when isKey is true and by
        /// actId otherwise. Null means not listed or outside its window.
        /// </summary>
        public static PActivityStatus GetActStatus(int id, bool isKey = true)
        {
            for (int i = 0; i < Singleton<ExperienceMode>.Instance.activityList.Count; i++)
            {
                if (isKey)
                {
                    if (Singleton<ExperienceMode>.Instance.activityList[i].id == id)
                    {
                        if ((Singleton<ExperienceMode>.Instance.activityList[i].startTime <= ServerTime.Instance.Timestamp) && Singleton<ExperienceMode>.Instance.activityList[i].endTime > ServerTime.Instance.Timestamp)
                        { 
                            return Singleton<ExperienceMode>.Instance.activityList[i];
                        }
                    }
                }
                else
                {
                    if (Singleton<ExperienceMode>.Instance.activityList[i].actId == id)
                    {
                        if ((Singleton<ExperienceMode>.Instance.activityList[i].startTime <= ServerTime.Instance.Timestamp) && Singleton<ExperienceMode>.Instance.activityList[i].endTime > ServerTime.Instance.Timestamp)
                        { 
                            return Singleton<ExperienceMode>.Instance.activityList[i];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 是否是限时活动
        /// </summary>
        /// <param name="key"> 限时活动配表key 1:世界boss ... </param>
        /// <returns> 活动状态 1：正在开启 2：还未开启 3：已经结束 </returns>
        public static int GetActivityState(uint key)
        {
            for (int i = 0; i < Singleton<ExperienceMode>.Instance.activityList.Count; i++)
            {
                if (Singleton<ExperienceMode>.Instance.activityList[i].id == key)
                {
                    uint timeBegin = Singleton<ExperienceMode>.Instance.activityList[i].startTime;
                    uint timeEnd = Singleton<ExperienceMode>.Instance.activityList[i].endTime;
                    // 判断是否是常驻活动， 常驻活动开始时间不为0， 结束时间为0
                    if (timeBegin > 0 && timeEnd == 0)
                    {
                        return 3;
                    }
                    else if (timeBegin == 0 || timeBegin > ServerTime.Instance.Timestamp)
                    {
                        return 2;
                    }

                    if (timeBegin <= ServerTime.Instance.Timestamp && timeEnd > ServerTime.Instance.Timestamp)
                        return 1;
                    else
                        return 3;
                }
            }
            return 3;
        }

        public static bool CheckIsOver(uint id)
        {
            if (Singleton<ExperienceMode>.Instance.Infos == null)
            {
                return false;
            }

            // A positive server totalTimes is the cap. Otherwise the config limit of the daily
            // activity with the same id is used. Example: count 2 and totalTimes 2 give true.
            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(id) && Singleton<ExperienceMode>.Instance.Infos[id].totalTimes > 0)
            {
                return Singleton<ExperienceMode>.Instance.Infos.ContainsKey(id) && Singleton<ExperienceMode>.Instance.Infos[id].count >= Singleton<ExperienceMode>.Instance.Infos[id].totalTimes;
            }
            else
            {
                return Singleton<ExperienceMode>.Instance.Infos.ContainsKey(id) && Singleton<ExperienceMode>.Instance.Infos[id].count >= BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(id).limit;
            }

        }
        
        /// <summary>
        /// 屏蔽经验找回界面打开
        /// </summary>
        /// <param name="panelId"></param>
        /// <returns></returns>
        public bool OpenTheViewIsHideExperView(int panelId)
        {
            return false;
        }

        public void CloseTheViewIsShowExperView(int panelId)
        {
        }
        #endregion
        #region 活动经验找回
        /// <summary>
        /// 活动红点状态
        /// </summary>
        public bool isshowFindBackTips { get; private set; }
        /// <summary>
        /// 已打开过经验找回页面，角色改变刷新数据记录
        /// </summary>
        public bool isOpenLogview;
        /// <summary>
        /// 打开经验找回页面
        /// </summary>
        public void OpenFindBackView()
        {
            // Does nothing unless the reward-find function is open.
            if(!OpenLevelLimitManager.CheckOpenState((int)FunctionOpenConst.RewardFind, false))
            {
                return;
            }
            // Remembers that the page was opened while its red dot was showing. Nothing in this
            // class resets the flag.
            if(isshowFindBackTips)
            {
                isOpenLogview = true;
            }
        }
        /// <summary>
        /// 接收的经验找回数据
        /// </summary>
        private RewardFindInfoMsg_118_1 findBackCacheMsg;
        /// <summary>
        /// Keeps the message object itself. UpdateMsg_118_2 and UpdateMsg_118_5 later change its
        /// fields in place.
        /// </summary>
        public void UpdateMsg_118_1(RewardFindInfoMsg_118_1 msg)
        {
            findBackCacheMsg = msg;
            
            CalculteFindBackHHHD();

            DataUpdate(UPDATE_FINDBACK);
        }
        /// <summary>
        /// Ignored until a full UpdateMsg_118_1 has been cached. Otherwise it sets the new currency
        /// value, adds gainTimes to the matching entry's already count, and clamps that count at
        /// remain. Example: already 2, gainTimes 4 and remain 3 leave already at 3.
        /// </summary>
        public void UpdateMsg_118_2(RewardFindSingleFindMsg_118_2 msg)
        {
            if (findBackCacheMsg != null)
            {
                findBackCacheMsg.value = msg.value;
                if (findBackCacheMsg.list != null)
                {
                    PRewardFind data = findBackCacheMsg.list.Find(delegate(PRewardFind x) { return x.id == msg.id; });
                    if (data != null)
                    {
                        data.already += (byte)msg.gainTimes;
                        if (data.already > data.remain)
                        {
                            data.already = data.remain;
                        }
                    }
                }
                CalculteFindBackHHHD();
                DataUpdate(UPDATE_FINDBACK);
            }
        }
        /// <summary>
        /// Replaces only the cached currency value, then recomputes the red dot. It is ignored
        /// before the first full message.
        /// </summary>
        public void UpdateMsg_118_5(uint v)
        {
            if (findBackCacheMsg != null)
            {
                findBackCacheMsg.value = v;
                CalculteFindBackHHHD();
                DataUpdate(UPDATE_FINDBACK);
            }
        }
        public void UpdateMsg_LevelChange()
        {
        }
        /// <summary>
        /// 计算经验找回红点
        /// </summary>
        private void CalculteFindBackHHHD()
        {
            // Before the registration time gate has passed, the red dot is always off, whatever
            // the data.
            if (!ShowFindBackTogTime())
            {
                isshowFindBackTips = false;
                return;
            }
            //数据为空时
            if ((findBackCacheMsg == null) || (findBackCacheMsg.list == null))
            {
                // Without detailed data, the red dot simply follows whether the function is open.
                isshowFindBackTips = OpenLevelLimitManager.CheckOpenState((int)FunctionOpenConst.RewardFind, false);
            }
            else
            {
                bool isOpen = OpenLevelLimitManager.CheckOpenState((int)FunctionOpenConst.RewardFind, false);
                if (isOpen)
                {
                    foreach (PRewardFind pRewardFind in findBackCacheMsg.list)
                    {
                        // An entry qualifies when it has finds left and the cached value covers
                        // its price. A missing price row gives 0, so any entry with finds left
                        // then qualifies.
                        if (pRewardFind.remain > pRewardFind.already && findBackCacheMsg.value >= GetFindBackPrice(pRewardFind.id))
                        {
                            isshowFindBackTips = true;
                            return;
                        }
                    }
                }
                isshowFindBackTips = false;
            }
        }
        /// <summary>
        /// 注册次日4点后开始显示可找回次数
        /// </summary>
        /// <returns></returns>
        public bool ShowFindBackTogTime()
        {
            // The gate is 04:00 on the day after registration, and the comparison works at hour
            // granularity. Example: registration on the 10th at 15:00 gives the 11th at 04:00. At
            // 03:59 on the 11th the result is false, and at 04:00 it is true.
            DateTime userRegTime = TimeUtil.GetTime(MeVo.instance.regTime);
            DateTime dtNow = TimeUtil.GetServerDateTime();
            DateTime dateTime = new DateTime(userRegTime.Year, userRegTime.Month, userRegTime.Day, 4, 0, 0).AddDays(1);
            if ((dtNow.Year > dateTime.Year) || (dtNow.Year == dateTime.Year && dtNow.Month > dateTime.Month) || (dtNow.Year == dateTime.Year && dtNow.Month == dateTime.Month && dtNow.Day > dateTime.Day) || (dtNow.Year == dateTime.Year && dtNow.Month == dateTime.Month && dtNow.Day == dateTime.Day && dtNow.Hour >= dateTime.Hour))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 返回活动经验币数量
        /// </summary>
        /// <returns></returns>
        public uint GetFindBackACTMoney()
        {
            // Returns 0 until the first full find-back message has been cached.
            if (findBackCacheMsg != null)
            {
                return findBackCacheMsg.value;
            }
            return 0;
        }
        /// <summary>
        /// 探索找回列表
        /// </summary>
        /// <returns></returns>
        public List<PRewardFind> GetFindBackList()
        {
            if (findBackCacheMsg != null)
            {
                return findBackCacheMsg.list;
            }
            return null;
        }
        /// <summary>
        /// 获取找回单个所需价格
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public uint GetFindBackPrice(uint id)
        {
            // Returns 0 when no config row exists for the id.
            SysFindBackVo vo = BaseDataMgr.instance.GetDataById<SysFindBackVo>(id);
            if (vo != null)
            {
                return vo.cost_diam;
            }
            return 0;
        }
        /// <summary>
        /// 获取找回数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PRewardFind GetFindBackNetData(uint id)
        {
            if (findBackCacheMsg != null)
            {
                if (findBackCacheMsg.list != null)
                {
                    return findBackCacheMsg.list.Find(delegate(PRewardFind x) { return x.id == id; });
                }
            }
            return null;
        }
        /// <summary>
        /// 获取活动剩余找回次数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public byte GetFindBackRemainNum(uint id)
        {
            // Remaining finds are remain minus already, cast to byte. Example: remain 5 and
            // already 2 give 3. A missing entry gives 0.
            PRewardFind data = GetFindBackNetData(id);
            return (byte)(data != null ? data.remain - data.already : 0);
        }

        /// <summary>
        /// Find-back list kept by the RewardFind handlers, separate from findBackCacheMsg.list.
        /// </summary>
        public List<PRewardFind> list = new List<PRewardFind>();
        public RewardFindSingleFindMsg_118_2 RewardFindSingleFindMsgValue = new RewardFindSingleFindMsg_118_2();
        public List<PKeyValue> costInfo = new List<PKeyValue>();
        public List<PGoodsSimple> reward = new List<PGoodsSimple>();

        public void RewardFindAllInfoMsgsMode(List<PRewardFind> list)
        {
            this.list = list;
            DataUpdate(UPDATE_RewardFindAllInfoMsgs);
        }

        public void RewardFindOneInfoMsgsMode(RewardFindSingleFindMsg_118_2 msg)
        {
            // Removes only the first entry with the same id. If none matches, listeners are still
            // notified.
            int index = -1;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].id == msg.id)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
            DataUpdate(UPDATE_RewardFindOneInfoMsgs);
        }

        public void RewardFindOneKeyAllPriceInfoMsgsMode(List<PKeyValue> costInfo)
        {
            this.costInfo = costInfo;
            DataUpdate(UPDATE_RewardFindOneKeyAllPriceInfoMsgs);
        }

        public void RewardFindOneKeyAllInfoMsgs(List<PGoodsSimple> reward)
        {
            this.reward = reward;
            // Claiming everything clears the list to null until RewardFindAllInfoMsgsMode assigns
            // a new one.
            list = null;
            // Queues the gained goods in the common new-items alert, then closes that batch with
            // addComplete.
            Singleton<CommonNewItemsAlertView>.Instance.addPGoodsList(reward);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(false, false, string.Empty);
            DataUpdate(UPDATE_RewardFindOneKeyAllInfoMsgs);
        }
		#endregion
      

        #region 限时开启提示
        public void OpenActivityOpenHintView(int uiguid)
        {
            // Shows the hint only when the hint view is closed, the function is open, the id has
            // not been shown before, and the id is not RobTheFortress. The id is recorded before
            // the view opens, so it never pops up again.
            if (!Singleton<ActivityOpenHintView>.Instance.IsOpened && OpenLevelLimitManager.CheckOpenState(uiguid, false) && !Singleton<ExperienceMode>.Instance.ActivityDic.Keys.Contains(uiguid) && uiguid != (int)FunctionOpenConst.RobTheFortress)
            {
                SysDailyActivityVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>((uint)uiguid);
                Singleton<ExperienceMode>.Instance.ActivityDic.Add(uiguid, vo);
                Singleton<ActivityOpenHintView>.Instance.OpenTheView(vo);
            }
        }
        #endregion


        /// <summary>
        /// Limited-activity ids already announced. UpdateactivityShow adds an id as false, and
        /// ChangeShowListState marks it true. Removal happens when the activity stops running.
        /// </summary>
        public Dictionary<uint, bool> ShowList = new Dictionary<uint, bool>();

        public void ChangeShowListState(uint id)
        {
            // Only flips false to true. An id that is missing or already true is left unchanged.
            if (ShowList.ContainsKey(id) && ShowList[id] == false)
                ShowList[id] = true;
        }
         
		
		/// <summary>
		/// Latest limited-activity statuses from the server. Every time-window query in this class
		/// scans this list.
		/// </summary>
		public List<PActivityStatus> activityList = new List<PActivityStatus>();  // 限时活动列表
		
        /// <summary>
        /// 活动开始结束状态更新
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateState(LivenessActivityStatusMsg_53_8 msg)
        {
            // Clear empties the old list object before the field is pointed at the message's list.
            // Any other holder of the old reference sees an empty list.
            activityList.Clear();
            activityList = msg.activityList;

            // The show list is updated first and the opening state recalculated second, so
            // listeners of UPDATE_LIMITACT see both results.
            UpdateactivityShow();
            UpdateCheckLimitActOpeningState();

            DataUpdate(UPDATE_LIMITACT);
        }

        public bool CheckHaveActOpen()
        {
            if (!m_isShowActivityRedPoint) {
                return false;
            }

            // Reports a running limited activity only while the master red-dot switch is on.
            if (CheckLimitState())
            {
                return true;
            }
            return false;
        }

        bool CheckLimitState()
        {
            for (int i = 0; i < activityList.Count; i++)
            {
                // Looks up the config row by status id, then asks GetActivityState about the row's
                // key. A status with no config row is skipped.
                SysCrontabActivity sys = BaseDataMgr.instance.GetDataById<SysCrontabActivity>(activityList[i].id);
                if (sys != null  && GetActivityState(sys.key) == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Considers only entries with hd nonzero. The cap is the server totalTimes when positive,
        /// otherwise the config limit. It returns true for the first entry under its cap that
        /// passes the level check.
        /// </summary>
        bool CheckDailyState()
        {
            List<SysDailyActivityVo> list = GetActList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].hd == 0)
                {                    
                    continue;
                }
                uint total = 0;
                int limit = list[i].limit;
                if (Singleton<ExperienceMode>.Instance.Infos != null && Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)list[i].id))
                {
                    PLiveness info = Singleton<ExperienceMode>.Instance.Infos[(uint)list[i].id];
                    total = info.count;
                    if (info.totalTimes > 0)
                    {
                        limit = info.totalTimes;
                    }
                }
                if (total >= limit)
                {
                    continue;
                }
                if (CheckActivityIsOpen(list[i]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Recomputes whether any limited activity is running. When none is, it clears the one that
        /// just ended from ShowList and refreshes the show view if that view displays it. For the
        /// guild boss it also sends a request, then resets the current-activity tracking. Listeners
        /// are told only if the on/off state changed.
        /// </summary>
        private void UpdateCheckLimitActOpeningState()
        {
            bool limitActHasOpeningOld = limitActHasOpening;
            
            limitActHasOpening = (CheckLimitActOpeningState() != 0);
            
            if (!limitActHasOpening)
            {
                limitActSeeOnceOrMore = false;
                // This depends on CheckLimitActOpeningState leaving CurActivityId unchanged when
                // nothing is running, so the id still names the activity that just ended.
                if (ShowList.ContainsKey(CurActivityId))
                {
                    ShowList.Remove(CurActivityId);

                    if (Singleton<ActivitysShowView>.Instance.IsOpened && CurActivityId == Singleton<ActivitysShowView>.Instance.ActivitysId)
                    {
                        Singleton<ActivitysShowView>.Instance.CheckCanShow();
                    }

                    switch (CurActivityId)
                    {
                        case global::Activity_ConfConst.GUILD_BOSS:
                            Singleton<GuildBossControl>.Instance.send_161_1();
                            break;
                    }
                    CurActivityId = 0;
                    CurActivityTipsShowedIndex = 0;
                    CurActivityTipsShowedMapId.Clear();
                }
            }

            if (limitActHasOpeningOld != limitActHasOpening)
                DataUpdate(UPDATE_LIMITACT);
        }

        /// <summary>
        /// Cheap poll. A full recalculation happens only after the earliest known end time has
        /// passed while an activity is still marked running.
        /// </summary>
        public void UpdateCheckLimitActOpeningEnd()
        {
            if (limitActHasOpening)
            {
                if (CurEndTime < ServerTime.Instance.Timestamp)
                {
                    UpdateCheckLimitActOpeningState();
                }
            }
        }

        /// <summary>
        /// For each level-open status, an activity that starts running is added to ShowList once.
        /// Its popup opens right away only when MapParser's Is4_1 is true, its IsChange is false
        /// and the view is closed. Otherwise the id is kept in ChangeMapShowActivitId. A status no
        /// longer running is removed, with the same view refresh and guild-boss request as
        /// UpdateCheckLimitActOpeningState.
        /// </summary>
        public void UpdateactivityShow()
        {
            foreach (PActivityStatus vo in Singleton<ExperienceMode>.Instance.activityList)
            {
                bool isActLevelOpen = OpenLevelLimitManager.CheckOpenState((int)vo.actId, false);
                if (isActLevelOpen)
                {
                    bool isActTimeOpen = CheckTimeBykey(vo.id);
                    if (isActTimeOpen)
                    {
                        //玩家等级+开启时间
                        if (!ShowList.ContainsKey(vo.id))
                        {
                            ChangeMapShowActivitId = 0;
                            ShowList.Add(vo.id, false);
                            if (MapParser.Instance.Is4_1 && !MapParser.Instance.IsChange && !Singleton<ActivitysShowView>.Instance.IsOpened)
                            {
                                Singleton<ActivitysShowView>.Instance.OpenViewById(vo.id);
                            }
                            else
                            {
                                ChangeMapShowActivitId = vo.id;
                            }
                        }
                    }
                    else 
                    {
                        if (ShowList.ContainsKey(vo.id))
                        {
                            ShowList.Remove(vo.id);
                            if (Singleton<ActivitysShowView>.Instance.IsOpened && vo.id == Singleton<ActivitysShowView>.Instance.ActivitysId)
                            {
                                Singleton<ActivitysShowView>.Instance.CheckCanShow();
                            }
                            switch (vo.id)
                            {
                                case global::Activity_ConfConst.GUILD_BOSS: //游戏家族 Boss
                                    Singleton<GuildBossControl>.Instance.send_161_1(); break;
                            }
                         
                        }
                    }
                }
            }
        }

        #region 日常引导
        public void UpdateDailyRewardMsgs(uint id)
        {
            // Requests fresh liveness data and clears the guided daily activity before listeners
            // are told.
            Singleton<ExperienceControl>.Instance.GetInfo();
            TaskDailyActivityVo = null;
            DataUpdate(UPDATE_DAILYREWARD);

            if (MapParser.Instance.IsHangUp)
                Singleton<global::Com.Game.Module.HangUp.HangUpControl>.Instance.Sen_8_80();
        }
        /// <summary>
        /// 退出副本提示
        /// </summary>
        /// <param name="callBack"></param>
        /// <returns></returns>
        public static bool CheckShowQuitTips(ClickCallback callBack) {
            if (MapParser.Instance.IsShowQuitTips) {
                ConfirmMgr.Instance.ShowSelectOneAlert2(LanguageManager.GetWord("BattleView_600"),
    "EXIT_COPY", callBack, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                return true;
            }
            return false;
        }
        #endregion

        #region 活动导航栏气泡控制
        /// <summary>
        /// Below this player level the activity bubble is always hidden.
        /// </summary>
        uint limitLevel = 50;
        bool _isShowQiPao = true;
        /// <summary>
        /// Lets the bubble be switched on only once per instance. Later checks can still turn it
        /// off.
        /// </summary>
        bool One = true;
        public bool ShowQiPao {
            get {
                return _isShowQiPao;
            }

            set {
                _isShowQiPao = value;
            }
        }

        /// <summary>
        /// Looks for any opened activity with each nonzero and a met level that still has runs
        /// left. The cap is totalTimes when positive, otherwise the config limit. An activity with
        /// no progress record counts as available. The result drives _isShowQiPao through the One
        /// latch.
        /// </summary>
        public void checkQiPqoTips() {
            bool isCanOpten = false;
            if (MeVo.instance.Level < limitLevel) {
                _isShowQiPao = false;
                return;
            }

            List<SysDailyActivityVo> vos = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>().FindAll(delegate(SysDailyActivityVo i) {
                return i.each != 0 && i.level <= MeVo.instance.Level && GameConfig.isFuncOpen(i.id);
            });
            // The sort changes only which matching entry is found first. The true or false result
            // is the same in any order.
            vos.Sort(Sort);
            if (vos.Count > 0) {
                for (int i = 0; i < vos.Count; i++) {
                    if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vos[i].id) && Singleton<ExperienceMode>.Instance.Infos[(uint)vos[i].id].totalTimes > 0) {
                        if (Singleton<ExperienceMode>.Instance.Infos[(uint)vos[i].id].count < Singleton<ExperienceMode>.Instance.Infos[(uint)vos[i].id].totalTimes) {
                            isCanOpten = true;
                            break;
                        } 
                    }
                    else if (!Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vos[i].id) || (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vos[i].id) && Singleton<ExperienceMode>.Instance.Infos[(uint)vos[i].id].count < vos[i].limit)) {
                        isCanOpten = true;
                        break;
                    }
                }
            }

            if (isCanOpten) {
                if (One) {
                    _isShowQiPao = true;
                    One = false;
                }
                
            }
            else {
                _isShowQiPao = false;
            }
        }

        /// <summary>
        /// Ascending by the adjusted order that Check returns.
        /// </summary>
        int Sort(SysDailyActivityVo vo, SysDailyActivityVo vo1) {
            return Check(vo) - Check(vo1);
        }

        /// <summary>
        /// Finished activities get 100 added to their order so they sort after unfinished ones.
        /// Example: order 5 when over becomes 105.
        /// </summary>
        int Check(SysDailyActivityVo vo) {
            if (CheckIsOver((uint)vo.id)) {
                return vo.order + 100;
            }

            return vo.order;
        }

        #endregion
          
        /// <summary>
        /// Cleared together with CurActivityId when the tracked limited activity ends.
        /// </summary>
        public List<uint> CurActivityTipsShowedMapId = new List<uint>();

        private List<uint> keys = new List<uint>();
        
        public void UpdateError()
        {
            // Only relays UPDATE_ERROR to listeners. No state changes here.
            DataUpdate(UPDATE_ERROR);
        }
         

    }
}
