using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.main;
using com.game.module.Experience;
using com.game.utils;
using com.game.vo;
using com.game.Public.Message;
using Proto;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
using PropertyConst = Assets.Scripts.com.game.consts.PropertyConst;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Singleton mode reached as Singleton&lt;GuildMode&gt;.Instance, including from inside its own
    /// methods; DataUpdate comes from BaseMode and takes the update codes below.
    /// </summary>
    public  class  GuildMode: BaseMode<GuildMode>
    {
        /// <summary>
        /// Update codes passed to DataUpdate to tell listeners which part of the guild state
        /// changed; listeners compare against these values.
        /// </summary>
        public readonly byte UPDATE_OTHERGUILD_LIST = 1;                // 其他公会列表
        public readonly byte UPDATE_GUILD_INFO = 2;                     // 自己公会信息
        public readonly byte UPDATE_GUILD_MEMBERS = 3;                  // 自己公会成员列表
        public readonly byte UPDATE_LOG_LIST = 4;                       // 公会日志列表
        public readonly byte UPDATE_VERIFY_LIST = 5;                    // 入会审核列表
        public readonly byte UPDATE_GUILD_ID_CHANGED = 6;               // 公会更换
        public readonly byte UPDATE_GUILD_LEVEL_UP = 7;                 // 公会升级
        public readonly byte UPDATE_FIND_GUILD = 9;                     // 公会搜索
        public readonly byte UPDATE_GIFT_INFO = 10;                     // 公会礼包
        public readonly byte UPDATE_CONTRIBUTION = 14;                  // 个人贡献度
        public readonly byte UPDATE_GUILD_SKILL_INFO = 15;              // 公会技能信息
        public readonly byte UPDATE_GUILD_SKILL_LEARN = 16;             // 公会学习技能
        public readonly byte UPDATE_DEVOTION = 17;                      // 个人贡献
        public readonly byte UPDATE_QIFU = 18;                          // 公会祈福
        public readonly byte UPDATE_Mail_Num = 20;                      // 邮件数量
        public readonly byte UPDATE_ONEKEY_APPLY = 21;                  // 一键申请公会
        public readonly byte UPDATE_LUCK_DICE = 23;                     // 公会骰子信息
        public readonly byte UPDATE_GUILD_MEMBERS2 = 24;                // 公会成员列表 替代UPDATE_GUILD_MEMBERS
        public readonly byte UPDATE_DEPOT_ITEM = 25;
        public readonly byte UPDATE_DEPOT_AUCTION = 26;
        public readonly byte UPDATE_HIRING = 27;
        public readonly byte UPDATE_MEMBER_MANAGER = 28;
        public readonly byte UPDATE_DELETE_DEPOT_ITEM = 29;
        public readonly byte UPDATE_MTASK_INFO = 30;
        public readonly byte UPDATE_MTASK_SCORE = 31;
        public readonly byte UPDATE_GUILD_ANIMAL_INFO = 32;
        public readonly byte UPDATE_GUILD_DUNGE_GRAY = 33;
        public readonly byte UPDATE_GUILD_ROBBER_ISPOEN = 34;
        /// <summary>
        /// As consts, these two can appear in switch case labels, which the readonly byte codes
        /// above cannot.
        /// </summary>
        public const byte UPDATE_GUILD_ROBBERREMAINAWARDTIMES = 39;  //公会兔子剩余领奖次数
        public const byte UPDATE_GUILD_ROBBERNUM = 40;               //当前可挑战兔子数量
        public readonly byte UPDATE_GUILD_DEVOTIONINFO = 38;            //公会贡献值
        public readonly byte UPDATE_STORAGE_SCORE = 50;
        public readonly byte UPDATE_STORAGE_LOGS = 51;
        public readonly byte UPDATE_STORAGE_ITEM = 51;
        public readonly byte UPDATE_STORAGE_CONTRIBUTE = 52;
        public readonly byte UPDATE_GUILD_COUNT = 73;                   // 公会数量

        /// <summary>
        /// Raised by UpdateState after any of its ten state ids is written, including an id it does
        /// not recognise.
        /// </summary>
        public const byte UPDATE_STATE = 74;                // 领取公会日常奖励，通知入会信息

        /// <summary>
        /// The apply-related codes sit at the top of the byte range, counting down from 255.
        /// </summary>
        public const byte UPDATE_APPLY_CD = 255;                // 申请公会CD
        public const byte UPDATE_APPLY_STATE = 254;             // 申请状态
        public const byte UPDATE_APPLY_SETTING = 253;             // 申请设置

        /// <summary>
        /// Int code sent by Update, AddApplyCD and the RedPoints setter whenever the apply cooldown
        /// list or the red-point list changes.
        /// </summary>
        public const int UPDATE_GUILD_AUCTION = 255;

        // 公会的id列表
        private Dictionary<uint, Proto.GuildBasicInfoMsg_31_6> guildInfoDic = new Dictionary<uint, Proto.GuildBasicInfoMsg_31_6>();
        // 公会的成员列表
        private Dictionary<uint, Proto.GuildMemberListMsg_31_7> guildMembersDic = new Dictionary<uint, Proto.GuildMemberListMsg_31_7>();

        // 日志列表
        private List<PCustomDataType.PGuildLog> logList = new List<PCustomDataType.PGuildLog>();

        //祈福
        public const uint MONEYID_QIFU_CONSUME = 4605;
        /// <summary>
        /// Money ids for the pray (qifu) cost and reward, kept as consts so other code can read
        /// them without the instance.
        /// </summary>
        public const uint MONEYID_QIFU_GET = 4606;

        /// <summary>
        /// Map id of the guild map, a compile-time constant.
        /// </summary>
        public const uint guildMapId = 42000;

        /// <summary>
        /// canSign, canSalary and canApplay are set by UpdateState ids 1 to 3, where a value of 1
        /// means true and any other value false.
        /// </summary>
        public bool canSign = false;
        public bool canSalary = false;
        public bool canApplay = false;
        /// <summary>
        /// Set by UpdateState id 4 and also by UpdateGuildLevelUp, which stores its argument here.
        /// </summary>
        public uint levelUpTime = 0;      // 剩余升级时间
        public uint blessTime = 0;            // 剩余祝贺时间
        public uint salaryTime = 0;           // 可领取工资时间
        /// <summary>
        /// Set by UpdateState id 7; applyTime, hiringTime and clearActivityTime below come from ids
        /// 9, 8 and 10.
        /// </summary>
        public uint perActivity = 0;           // 每日活跃度
        public uint applyTime = 0;            // 持续申请时间
        public uint hiringTime = 0;           // 悬赏截止时间
        public uint clearActivityTime = 0;    // 清除活跃度时间
        /// <summary>
        /// Replaced whole by SetOtherList; UpdateOnekeyApply and GuildApplySucc then flip isApply
        /// on its entries in place, so listeners holding the list see the change.
        /// </summary>
        public GuildOtherListMsg_31_8 GuildOtherList;
        /// <summary>
        /// Replaced by UpdateAnimalInfo; FeedGuildAnimal reads its lvl, so it must be set before
        /// feeding.
        /// </summary>
        public GuildAnimalMsg_31_63 GuildAnimalInfo;
        public UInt16 AnimalPrayCount;
        
        /// <summary>
        /// Null until SetVerifyList runs; VerifyFinish and UpdateClearVerifyList work on it
        /// directly, so they expect it to be set.
        /// </summary>
        private List<PCustomDataType.PGuildApplyMember> verifyList;
        /// <summary>
        /// Result of the last guild search, or null; FindGuildList wraps it in a list of zero or
        /// one entries.
        /// </summary>
        public PCustomDataType.PGuildBase findGuild;
        /// <summary>
        /// Trump pets received for renting; myrentTrumps starts as an empty list while this one
        /// starts null.
        /// </summary>
        public List<PCustomDataType.PPet> rentTrumps;
        public List<PetVo> myrentTrumps = new List<PetVo>();

        /// <summary>
        /// Skill ids of the guild, kept sorted by skill group through SkillListSort after every
        /// update.
        /// </summary>
        public List<UInt32> GuildSkills;
        public UInt32 LearnSkillId;
        public bool NeedCheckSalary = true;

        /// <summary>
        /// Guild ids from the last one-key apply reply, stored as given by UpdateOnekeyApply.
        /// </summary>
        public List<uint> ApplyGuidIds;
        public uint worshipedTime;
        public uint worshipTime;
        public uint worshipReward;
        public uint active;
        public ushort devoteVigour;
        public uint allFightPoint;
        /// <summary>
        /// Per-type pray counters; null until UpdatePrayInfo, and CanPrayByType and
        /// GetPrayInfoByType return false or null while it is null.
        /// </summary>
        private List<PCustomDataType.PPrayInfo> prayInfo;
        /// <summary>
        /// Position byte delivered with the pray info in UpdatePrayInfo.
        /// </summary>
        public byte Pos;
        public bool RobberIsOpen;
        /// <summary>
        /// Welfare (gift) message; UpdatePresentBox checks it for null, while UpdateGetGift writes
        /// into it without a check.
        /// </summary>
        public GuildWelfareMsg_31_45 GiftInfo;
        /// <summary>
        /// Dice message; UpdateGetLuckDice writes its count, so UpdateLuckDice must have stored one
        /// first.
        /// </summary>
        public GuildShakeInfoMsg_31_47 LuckDiceInfo;
        public List<PCustomDataType.PGuildItem> DepotItems;
        public uint DepotAuctionId;
        /// <summary>
        /// Log page message; SetLogList keeps the first object it gets and refills that same object
        /// on later pages.
        /// </summary>
        public GuildLogMsg_31_15 LogData;
        public bool IsCreateFreeGuild;
        /// <summary>
        /// Robber map info keyed by npc id; UpdateRobberInfo inserts or overwrites, GetRobberStr
        /// reads it.
        /// </summary>
        private Dictionary<uint, GuildRobberMapInfoMsg_31_56> robberInfos = new Dictionary<uint, GuildRobberMapInfoMsg_31_56>();

        /// <summary>
        /// Reads misc row 1071 on first access and caches its num table in systemGuild; the id is
        /// cell [0][0]. If that table is null the field stays null, the lookup repeats on the next
        /// read and 10000 is returned.
        /// </summary>
        public uint systemGuildId
        {
            get {
                if (this.systemGuild == null)
                {
                    SysMiscClient data = BaseDataMgr.instance.GetDataById<SysMiscClient>(1071);
                    this.systemGuild = data.num;
                }
                if (this.systemGuild != null)
                {
                    return this.systemGuild[0][0];
                }
                return 10000;
            }
        }

        /// <summary>
        /// Same cached misc row as systemGuildId, but returns cell [0][1]; 200 is the fallback when
        /// the row's num table is null.
        /// </summary>
        public uint systemGuildMaxMember
        {
            get {
                if (this.systemGuild == null)
                {
                    SysMiscClient data = BaseDataMgr.instance.GetDataById<SysMiscClient>(1071);
                    this.systemGuild = data.num;
                }
                if (this.systemGuild != null)
                {
                    return this.systemGuild[0][1];
                }
                return 200;
            }
        }

        /// <summary>
        /// Shared lazy cache for both properties above; whichever is read first fills it.
        /// </summary>
        private uint[][] systemGuild;
        /// <summary>
        /// Six starting skill ids, each a multiple of 1000 plus 1.
        /// </summary>
        public uint[] initGuildSkills = {70001, 71001, 72001, 73001, 74001, 75001};
        public uint maxWorshipedTime = 3;
        public uint maxActive = 30000;
        /// <summary>
        /// Daily pray cap; maxWorshipedTime and maxActive above are fixed caps of the same kind.
        /// </summary>
        public ushort maxDevoteVigour = 600;    // 每日祈福上限

        /// <summary>
        /// Cached result of CheckSalaryHhhd, valid while NeedCheckSalary is false.
        /// </summary>
        private bool salaryHhhd = false;
        /// <summary>
        /// Computes once and caches until NeedCheckSalary is set again (SetGuildItem and
        /// UpdateMemberManager do that). It groups the member list by position / 10, skipping the
        /// leader and marking whether any member holds position 100. Without such a member the
        /// answer is false. For the leader it is true when no group exists or the first group met
        /// in list order has fewer than 4 members; for others, when the group whose key equals the
        /// player's own position has fewer than max_kinght / 4 members. Reads MyGuildMemberList, so
        /// the player's member list must be cached.
        /// </summary>
        public bool CheckSalaryHhhd()
        {
            if (!NeedCheckSalary)
            {
                return salaryHhhd;
            }
            // Cleared before computing, so every early return below still leaves the cached value
            // in place for the next call.
            NeedCheckSalary = false;
            // Only positions up to 10 are evaluated; sub-positions such as 21 or the value 100 get
            // false at once.
            if (MeVo.instance.guildPosition > 10)
            {
                salaryHhhd = false;
                return salaryHhhd;
            }
            bool bHasTeacher = false;
            List<PCustomDataType.PKeyValue> keyValList = new List<PCustomDataType.PKeyValue>();
            for (int i = 0; i < MyGuildMemberList.Count; i++)
            {
                // A position-100 member is counted only as a flag and never enters the per-group
                // counts.
                if (MyGuildMemberList[i].position == 100)
                {
                    bHasTeacher = true;
                    continue;
                }
                if (MyGuildMemberList[i].position == (byte)GuildPosition.LEADER)
                {
                    continue;
                }
                // Groups by tens digit: positions 21, 22 and 23 all land under key 2. The lambda
                // reads the loop index, which is safe because Find runs before the loop moves on.
                PCustomDataType.PKeyValue kv1 = keyValList.Find((o)=>{ return o.key == (MyGuildMemberList[i].position / 10); });
                if (kv1 != null)
                {
                    kv1.val++;
                }
                else
                {
                    kv1 = new PCustomDataType.PKeyValue();
                    kv1.key = MyGuildMemberList[i].position / 10;
                    kv1.val = 1;
                    keyValList.Add(kv1);
                }
            }
            if (!bHasTeacher)
            {
                salaryHhhd = false;
                return false;
            }
            if (MeVo.instance.guildPosition == (byte)GuildPosition.LEADER)
            {
                // keyValList[0] is the group first met while walking the member list, not a group
                // chosen by key.
                salaryHhhd = (keyValList.Count == 0 || keyValList[0].val < 4);
            }
            else
            {
                SysGuildLevelVo sglVo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(MyGuildInfo.info.lvl);
                PCustomDataType.PKeyValue kv2 = keyValList.Find((o) => { return o.key == MeVo.instance.guildPosition; });
                // Integer division: with max_kinght 20 the limit is 5, so a group of 3 gives true
                // and a group of 5 gives false; with max_kinght 3 the limit is 0 and only a
                // missing group gives true.
                salaryHhhd = (kv2 == null || kv2.val < sglVo.max_kinght / 4);
            }
            return salaryHhhd;
        }

        /// <summary>
        /// Stores the auto-apply flag of the player's guild from message 31_74; the end date is
        /// written only when flag is 1, while the flag itself is always written. Does nothing if
        /// the guild info is not cached.
        /// </summary>
        internal void UpdateMsg_31_74(uint data, byte flag)
        {
            GuildBasicInfoMsg_31_6 info = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (info == null || info.info == null)
            {
                return;
            }

            if (flag == 1)
            {
                //申请持续至
                info.other.applyAutoData = data;
            }

            info.other.applyAutoFlag = flag;
        }

        /// <summary>
        /// Set from the server value by UpdateContribution and raised with UPDATE_CONTRIBUTION.
        /// </summary>
        public int contribution { get; private set; }
        public int ApplyCD { get; private set; }
        public int OneKeyApplyCD { get; private set; }
        /// <summary>
        /// The three values below are read from misc row 1059 in Init and stay 0 until Init runs.
        /// </summary>
        public int ApplySettingHHHDDays { get; private set; }

        /// <summary>
        /// Records that the apply setting was opened and forces ApplySettingHHHD to recompute,
        /// which now yields false because clickApplySettinged is true.
        /// </summary>
        public void SetClickApplySettingTrue()
        {
            clickApplySettinged = true;
            NeedCheckApplySetting = true;
            DataUpdate(UPDATE_APPLY_SETTING);
        }
        /// <summary>
        /// Starts a timer that calls Update every second, effectively without end (int.MaxValue
        /// repeats), and loads the cooldowns from misc row 1059: cell [0][0] is ApplyCD in seconds,
        /// [0][1] OneKeyApplyCD, [0][2] ApplySettingHHHDDays. Clear cancels the timer, so Init must
        /// run again afterwards.
        /// </summary>
        public void Init()
        {
            timerHandler = vp_Timer.In(1.0f, Update, int.MaxValue, 1.0f, null);
            SysMiscClient data = BaseDataMgr.instance.GetDataById<SysMiscClient>(1059);
            ApplyCD = (int)data.num[0][0];
            OneKeyApplyCD = (int)data.num[0][1];
            ApplySettingHHHDDays = (int)data.num[0][2];
        }

        /// <summary>
        /// Cancels the cooldown timer by its handle and drops all apply cooldowns and the clicked
        /// flag.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            vp_Timer.CancelById(timerHandler);
            timerHandler = 0;
            inAppCDGuildList.Clear();
            clickApplySettinged = false;
        }

        /// <summary>
        /// Timer id from vp_Timer.In, kept so Clear can cancel the same timer.
        /// </summary>
        private int timerHandler;
        private bool update = false;

        /// <summary>
        /// Ticks every apply cooldown down by one second and drops finished ones. The list is
        /// walked backwards so RemoveAt does not shift entries that have not been visited yet.
        /// Listeners get a single UPDATE_GUILD_AUCTION per tick, and only when something was
        /// removed.
        /// </summary>
        private void Update()
        {
            update = false;
            for (int i = inAppCDGuildList.Count - 1; i >= 0; i--)
            {
                inAppCDGuildList[i].Update(1f);
                if (inAppCDGuildList[i].IsCanRemove())
                {
                    inAppCDGuildList.RemoveAt(i);
                    update = true;
                }
            }
            if (update)
            {
                DataUpdate(UPDATE_GUILD_AUCTION);
            }
        }

        //==================================Apply
        public float LastApplyRefreshTime = -10000f;
        /// <summary>
        /// Both start far below any real time value, so any time difference measured against them
        /// begins very large.
        /// </summary>
        public float LastApplyClearTime = -10000f;
        /// <summary>
        /// Countdown for one guild the player applied to; timer is in seconds and is decreased by
        /// Update(1f) on each tick.
        /// </summary>
        internal class GuildApplyCD
        {
            public uint guildId;
            float timer;
            public GuildApplyCD()
            {
            }
            /// <summary>
            /// Fills the fields and returns the same instance, so creation and setup fit into one
            /// expression in AddApplyCD.
            /// </summary>
            public GuildApplyCD Build(uint guildId, float timer)
            {
                this.guildId = guildId;
                this.timer = timer;
                return this;
            }
            public void ResetTime(float timer)
            {
                this.timer = timer;
            }
            /// <summary>
            /// An entry is finished once the timer reaches zero or goes below it.
            /// </summary>
            public bool IsCanRemove() { return timer <= 0f; }
            public void Update(float time)
            {
                timer -= time;
            }
        }
        /// <summary>
        /// Guilds with a running apply cooldown; at most one entry per guild id, since AddApplyCD
        /// resets an existing entry instead of adding another.
        /// </summary>
        private List<GuildApplyCD> inAppCDGuildList = new List<GuildApplyCD>();
        //加入这个公会列表,表示申请了加入的公会
        private void AddApplyCD(uint guildId)
        {
            // A second apply to the same guild restarts its countdown at the full ApplyCD rather
            // than adding a duplicate entry.
            GuildApplyCD cd = inAppCDGuildList.Find(x => { return x.guildId == guildId; });
            if (cd != null)
            {
                cd.ResetTime(ApplyCD);
            }
            else
            {
                inAppCDGuildList.Add(new GuildApplyCD().Build(guildId, ApplyCD));
            }
            DataUpdate(UPDATE_GUILD_AUCTION);
        }
        /// <summary>
        /// True while the guild's entry exists. With ApplyCD 5 the entry is removed on the fifth
        /// tick, when its timer reaches 0, so this turns false then.
        /// </summary>
        public bool IsInApplyCD(uint guildId)
        {
            GuildApplyCD cd = inAppCDGuildList.Find(x => { return x.guildId == guildId; });
            return null != cd;
        }
        public bool clickApplySettinged = false;       
        public bool NeedCheckApplySetting = true;
        private bool applySettingHHHD = false;
        /// <summary>
        /// Cached like CheckSalaryHhhd, because ShowTips calls it on every read; recomputes only
        /// when NeedCheckApplySetting is true. The answer is true only for a leader or vice
        /// president whose guild is at most ApplySettingHHHDDays days old by
        /// TimeUtil.GetDays(createTime) and who has not opened the apply setting. Without cached
        /// guild info it is false.
        /// </summary>
        public bool ApplySettingHHHD()
        {
            if (!NeedCheckApplySetting)
            {
                return applySettingHHHD;
            }
            NeedCheckApplySetting = false;
            GuildBasicInfoMsg_31_6 info = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (info == null || info.info == null)
            {
                applySettingHHHD = false;
            }
            else
            {
                applySettingHHHD = (CheckPermissionNoneElder()
                    && TimeUtil.GetDays(info.info.createTime) <= Singleton<GuildMode>.Instance.ApplySettingHHHDDays
                    && !Singleton<GuildMode>.Instance.clickApplySettinged);
            }
            return applySettingHHHD;
        }
        private List<ushort> redPoints = new List<ushort>();

        /// <summary>
        /// The setter appends every given value to the existing list instead of replacing it, so
        /// repeated values pile up. Value 3 triggers a carnival info request with argument 4; value
        /// 4 is read by checkNeedTips.
        /// </summary>
        public List<ushort> RedPoints
        {
            get { return redPoints; }
            set 
            { 
                for (int i = 0; i < value.Count; i++)
                {
                    this.redPoints.Add(value[i]); 
                }
                this.DataUpdate(UPDATE_GUILD_AUCTION);
                if (redPoints.Contains(3))
                {
                    Singleton<CarnivalControl>.Instance.RequestCarnivalInfo(4);
                }
            }
        }

        public bool IsMTaskOpened { get; private set; }
        public int MTaskTime { get; private set; }
        public uint MTaskScore { get; private set; }
        /// <summary>
        /// True only when the server reported the task open and open-level check 188 passes.
        /// </summary>
        public bool IsMTaskMatch {
            get { return this.IsMTaskOpened && OpenLevelLimitManager.CheckOpenState(188,false); } 
        }

        /// <summary>
        /// Indexes the dictionary directly, so it throws KeyNotFoundException when the player's
        /// guild info is not cached; GetGuildItem returns null instead.
        /// </summary>
        public  GuildBasicInfoMsg_31_6 MyGuildInfo
        {
            get
            {
                return guildInfoDic[MeVo.instance.guildId];
            }
        }
        /// <summary>
        /// Dereferences the result of GetGuildMembersList, which is null when no list is cached for
        /// the player's guild.
        /// </summary>
        public List<PCustomDataType.PGuildMember> MyGuildMemberList
        {
            get
            {
                return Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId).list;
            }
        }
        /// <summary>
        /// A guild id of 0 means the player has no guild, so the answer is false even when
        /// otherGuildId is also 0.
        /// </summary>
        public bool IsSameGuildWithMe(uint otherGuildId)
        {
            uint myGuild = MeVo.instance.guildId;
            if (myGuild == 0)
            {
                return false;
            }
            else
            {
                return myGuild == otherGuildId;
            }
        }

        private bool _isShowTips = false;
        private bool _needReCheckTips = true;
        /// <summary>
        /// Always false without a guild. checkNeedTips is cached until NeedReCheckTips is set
        /// again; the other terms are read fresh on each call, including the campfire and
        /// family-war modules' own tips.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (MeVo.instance.guildId == 0)
                {
                    return false;
                }
                if (NeedReCheckTips)
                {
                    _isShowTips = checkNeedTips();
                    NeedReCheckTips = false;
                }
                return _isShowTips || havNewApply || CanPray || ApplySettingHHHD() || Singleton<CampfireMode>.Instance.ShowTips || Singleton<FamilyWarModel>.Instance.ShowTips;
            }
        }

        /// <summary>
        /// Depends only on openActivityView; prayInfo is not consulted here.
        /// </summary>
        public bool CanPray 
        {
            get
            {
                return !openActivityView;
            } 
        }

        /// <summary>
        /// True if any entry of the given type still has prayTimes below maxPrayTimes, e.g. 2 of 3
        /// used gives true and 3 of 3 gives false.
        /// </summary>
        public bool CanPrayByType(int type)
        {
            if(prayInfo == null)
            {
                return false;
            }
            foreach (PCustomDataType.PPrayInfo item in prayInfo)
            {
                if (item.type == type && item.maxPrayTimes > item.prayTimes)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first entry with that type, or null when none matches or no pray info has
        /// arrived.
        /// </summary>
        public PCustomDataType.PPrayInfo GetPrayInfoByType(int type)
        {
            if (prayInfo == null)
            {
                return null;
            }
            foreach (PCustomDataType.PPrayInfo item in prayInfo)
            {
                if (item.type == type)
                {
                    return item;
                }
            }
            return null;
        }

        public bool NeedReCheckTips
        {
            get { return _needReCheckTips; }
            set { _needReCheckTips = value; }
        }

        /// <summary>
        /// Only leader, vice president or elder see it, and only with a non-empty verify list.
        /// </summary>
        public bool ShowApplyTips
        {
            get
            {
                return CheckPermission() && verifyList != null && verifyList.Count > 0;
            }
        }

        public List<PCustomDataType.PGuildApplyMember> VerifyList
        {
            get { return verifyList; }
            set
            {
                verifyList = value;
            }
        }

        /// <summary>
        /// Besides storing the value, writes devotion and the current totalDevotion into the
        /// player's own entry of the cached member list. totalDevotion must be set before this
        /// setter runs, as UpdateGuildDevotionInfo does, or the member entry gets the old total.
        /// </summary>
        public uint Devotion
        {
            get { return devotion; }
            set
            {
                devotion = value;
                Proto.GuildMemberListMsg_31_7 list = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId);
                if (list != null)
                {
                    PCustomDataType.PGuildMember member = GetMember(list.list, MeVo.instance.Id);
                    if (member != null)
                    {
                        member.devotion = devotion;
                        member.totalDevotion = totalDevotion;
                    }
                }
                DataUpdate(UPDATE_DEVOTION);
            }
        }

        private uint devotion = 0;          // 个人贡献度
        public uint totalDevotion = 0;
        /// <summary>
        /// Upper bound for personal contribution, fixed at 2000 here.
        /// </summary>
        public uint totalDevotionLimit = 2000;         // 个人贡献度上限 暂定2000
        public uint mailRemainNum = 0;              // 邮件数量
        public bool isGuildApplying = false;           // 是否正在申请工会
        /// <summary>
        /// Builds a new list on each read, with the found guild as its only entry, or empty when
        /// nothing was found.
        /// </summary>
        public List<PCustomDataType.PGuildBase> FindGuildList
        {
            get
            {
                List<PCustomDataType.PGuildBase> list = new List<PCustomDataType.PGuildBase>();
                if (findGuild != null)
                {
                    list.Add(findGuild);
                }
                return list;
            }
        }

        /// <summary>
        /// Turns the selected storage entries into key/value pairs of item container id and item
        /// count, e.g. two selected stacks of 5 and 1 give two pairs with vals 5 and 1. Unselected
        /// entries are skipped; null or empty input gives an empty list.
        /// </summary>
        public List<PCustomDataType.PKeyValue> GetSelectItemKV(List<GuildStorageItem> items)
        {
            if (items == null || items.Count == 0)
            {
                return new List<PCustomDataType.PKeyValue>();
            }
            List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].IsSelect)
                {
                    PCustomDataType.PKeyValue kv = new PCustomDataType.PKeyValue();
                    kv.key = items[i].m_itemContainer.Id;
                    kv.val = items[i].m_itemContainer.itemCount();
                    list.Add(kv);
                }
            }
            return list;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||: the leader may manage any position below 10, and
        /// anyone may manage a position whose tens digit equals their own, e.g. holder of position
        /// 2 manages 20 to 29.
        /// </summary>
        public bool CheckCanManager(byte pos)
        {
            return MeVo.instance.guildPosition == (byte)GuildPosition.LEADER && pos < 10
                || pos / 10 == MeVo.instance.guildPosition;
        }

        /// <summary>
        /// Role and position from the last member change, stored by UpdateMemberManager for
        /// listeners to read.
        /// </summary>
        public ulong ManagerRoleId = 0;
        public byte ManagerPos = 0;

        public void UpdateMemberContribute(uint guildId, ulong rid, uint contribute)
        {
            Proto.GuildMemberListMsg_31_7 memberMsg = Singleton<GuildMode>.Instance.GetGuildMembersList(guildId);
            List<PCustomDataType.PGuildMember> members = memberMsg == null ? null : memberMsg.list;
            if (members == null)
            {
                return;
            }
            for (int i = 0; i < members.Count; i++)
            {
                if (members[i].id == rid)
                {
                    break;
                }
            }
        }

        public uint DelDepotItemId = 0;
        public bool IsOpenPray = false;

        /// <summary>
        /// Robber counters, each written by its Update method below, which raises its own const
        /// update code.
        /// </summary>
        byte robberRemainAwardTimes = 0;
        byte robberNumInFighting = 0;

        public byte RobberRemainAwardTimes { get { return robberRemainAwardTimes; } }

        public void UpdateGuildRobberRemainAwardTimes(byte times)
        {
            robberRemainAwardTimes = times;
            DataUpdate(UPDATE_GUILD_ROBBERREMAINAWARDTIMES);
        }

        public byte RobberNumInFighting { get { return robberNumInFighting; } }

        public void UpdateGuildRobberNumInFighting(byte num)
        {
            robberNumInFighting = num;
            DataUpdate(UPDATE_GUILD_ROBBERNUM);
        }


        /// <summary>
        /// Increments the cached level by exactly one and stores the argument in levelUpTime.
        /// Expects the player's guild info to be cached, since the result of GetGuildItem is used
        /// without a null check.
        /// </summary>
        public void UpdateGuildLevelUp(uint newLevel)
        {
            GuildBasicInfoMsg_31_6 myGuildInfo = GetGuildItem(MeVo.instance.guildId);
            myGuildInfo.info.lvl++;
            levelUpTime = newLevel;
            DataUpdate(UPDATE_GUILD_LEVEL_UP);
        }

        /// <summary>
        /// Apply cooldowns are dropped only when the player now has a guild (id above 0); the
        /// change event is raised either way.
        /// </summary>
        public void NotifyGuildIdChanged()
        {
            if (MeVo.instance.guildId > 0)
            {
                inAppCDGuildList.Clear();
            }
            DataUpdate(UPDATE_GUILD_ID_CHANGED);
        }

        /// <summary>
        /// Keeps the applied ids and marks every matching entry of the cached other-guild list as
        /// applied; ids not in that list are skipped.
        /// </summary>
        public void UpdateOnekeyApply(List<uint> guildIds)
        {
            this.ApplyGuidIds = guildIds;
            if (this.GuildOtherList != null && this.GuildOtherList.list != null)
            {
                foreach (uint guildId in guildIds)
                {
                    PCustomDataType.PGuildBase pguild = this.GuildOtherList.list.Find((x) => { return x.id == guildId; });
                    if (pguild != null)
                    {
                        pguild.isApply = true;
                    }
                }
            }
            DataUpdate(UPDATE_ONEKEY_APPLY);
        }

        /// <summary>
        /// Replaces the pray counters without raising an event; UpdateQifu later changes entries of
        /// this list locally.
        /// </summary>
        public void UpdatePrayInfo(List<PCustomDataType.PPrayInfo> prayInfo, byte pos)
        {
            this.prayInfo = prayInfo;
            this.Pos = pos;
        }

        /// <summary>
        /// The main-view apply bubble is shown only for the leader and only when the new list has
        /// entries.
        /// </summary>
        public void SetVerifyList(List<PCustomDataType.PGuildApplyMember> list)
        {
            this.VerifyList = list;
            Singleton<MainBottomView>.Instance.BallonToolTip.OpenGouldApplyBtn((MeVo.instance.guildPosition == (byte)GuildPosition.LEADER)
                && this.VerifyList != null && this.VerifyList.Count > 0);
            DataUpdate(UPDATE_VERIFY_LIST);
        }

        /// <summary>
        /// Clears the current list in place, so the caller must have received a verify list before.
        /// </summary>
        public void UpdateClearVerifyList()
        {
            VerifyList.Clear();
            DataUpdate(UPDATE_VERIFY_LIST);
        }

        /// <summary>
        /// Starts the apply cooldown for the guild (which raises UPDATE_GUILD_AUCTION) and marks it
        /// applied in the other-guild list, then raises UPDATE_APPLY_STATE.
        /// </summary>
        public void GuildApplySucc(uint guildId)
        {
            AddApplyCD(guildId);
            if (this.GuildOtherList != null && this.GuildOtherList.list != null)
            {
                PCustomDataType.PGuildBase pguild = this.GuildOtherList.list.Find((x) => { return x.id == guildId; });
                if (pguild != null)
                {
                    pguild.isApply = true;
                }
            }
            DataUpdate(UPDATE_APPLY_STATE);
        }

        private bool havNewApply = false;
        /// <summary>
        /// Flag read by ShowTips; the apply bubble follows it directly, without the leader check
        /// that SetVerifyList uses.
        /// </summary>
        public void NewApply(bool isNew)
        {
            havNewApply = isNew;
            Singleton<MainBottomView>.Instance.BallonToolTip.OpenGouldApplyBtn(havNewApply);
        }

        public void UpdateContribution(uint value)
        {
            contribution = (int)value;
            DataUpdate(UPDATE_CONTRIBUTION);
        }

        /// <summary>
        /// Comparer for ascending skill group, computed as a difference of the two groups cast to
        /// int.
        /// </summary>
        private int SkillListSort(uint skill1, uint skill2)
        {
            SysSkillBaseVo data1 = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skill1);
            SysSkillBaseVo data2 = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skill2);
            return (int)data1.skill_group - (int)data2.skill_group;
        }

        public void UpdateGuildSkill(List<uint> skills)
        {
            this.GuildSkills = skills;
            this.GuildSkills.Sort(SkillListSort);
            DataUpdate(UPDATE_GUILD_SKILL_INFO);
        }
        /// <summary>
        /// Builds a new list in which skillId is replaced by nextId, then re-sorts it; e.g. [70001,
        /// 71001] learning 70001 with next 70002 becomes [70002, 71001]. A skillId not in the list
        /// leaves the ids as they were. Expects GuildSkills to be set.
        /// </summary>
        public void UpdateLearnSkill(UInt32 skillId, UInt32 nextId)
        {
            LearnSkillId = nextId;
            List<uint> tmpSkills = new List<uint>();
            for (int i = 0; i < GuildSkills.Count; i++)
            {
                tmpSkills.Add(GuildSkills[i] == skillId ? nextId : GuildSkills[i]);
            }
            GuildSkills = tmpSkills;
            GuildSkills.Sort(SkillListSort);
            DataUpdate(UPDATE_GUILD_SKILL_LEARN);
        }

        /// <summary>
        /// Counts one local pray of the given type on the first matching entry; the event is raised
        /// even when no entry matched or no pray info exists.
        /// </summary>
        public void UpdateQifu(int type)
        {
            if (prayInfo != null)
            {
                foreach (PCustomDataType.PPrayInfo item in prayInfo)
                {
                    if (item.type == type)
                    {
                        item.prayTimes += 1;
                        break;
                    }
                }
            }
            DataUpdate(UPDATE_QIFU);
        }

        /// <summary>
        /// The first message is kept as LogData; later ones are copied into that same object (page,
        /// sum and list), so views holding LogData or its list see the new page. Each call replaces
        /// the entries rather than adding to them.
        /// </summary>
        public void SetLogList(GuildLogMsg_31_15 log)
        {
            if (LogData == null)
            {
                LogData = log;
            }
            else
            {
                LogData.list.Clear();
                LogData.page = log.page;
                LogData.sum = log.sum;
                LogData.list.AddRange(log.list);
            }
            DataUpdate(UPDATE_LOG_LIST);
        }

        public void SetFindGuild(PCustomDataType.PGuildBase info)
        {
            this.findGuild = info;
            DataUpdate(UPDATE_FIND_GUILD);
        }

        public void SetOtherList(GuildOtherListMsg_31_8 list)
        {
            GuildOtherList = list;
            DataUpdate(UPDATE_OTHERGUILD_LIST);
        }

        /// <summary>
        /// Drops the first applicant with that role id and hides the bubble once the list is empty.
        /// An approval refetches the member list from page 1 so the new member appears. Indexes
        /// verifyList before its null check, so a verify list must have been received.
        /// </summary>
        public void VerifyFinish(ulong roleId, bool result)
        {
            for (int i = 0; i < verifyList.Count; i++)
            {
                if (verifyList[i].id == roleId)
                {
                    verifyList.RemoveAt(i);
                    break;
                }
            }
            if(verifyList != null && verifyList.Count <= 0)
            {
                Singleton<MainBottomView>.Instance.BallonToolTip.OpenGouldApplyBtn(false);
            }
            if (result) //成功时才能刷新
            {
                Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId, true);
            }

            DataUpdate(UPDATE_VERIFY_LIST);
        }

        public void UpdateLuckDice(GuildShakeInfoMsg_31_47 msg)
        {
            LuckDiceInfo = msg;
            DataUpdate(UPDATE_LUCK_DICE);
        }

        /// <summary>
        /// Updates the remaining roll count and shows the gift popup only when the roll equals the
        /// lucky number; LuckDiceInfo must already be stored.
        /// </summary>
        public void UpdateGetLuckDice(GuildShakeMsg_31_48 msg)
        {
            LuckDiceInfo.count = msg.count;
            if (msg.roll == LuckDiceInfo.luckyNo)
            {
                for (int i = 0; i < msg.gift.Count; i++)
                {
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(msg.gift[i].id, msg.gift[i].count, msg.gift[i].bind);
                }
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
            }
            DataUpdate(UPDATE_LUCK_DICE);
        }

        /// <summary>
        /// Safe lookup that returns null for an uncached guild, unlike MyGuildInfo.
        /// </summary>
        public Proto.GuildBasicInfoMsg_31_6 GetGuildItem(uint guildId)
        {
            if (guildInfoDic.ContainsKey(guildId))
            {
                return guildInfoDic[guildId];
            }
            return null;
        }

        /// <summary>
        /// 48 slots at guild level 1 plus 12 per further level, e.g. level 3 gives 48 + 2 × 12 =
        /// 72. Expects the player's guild info to be cached.
        /// </summary>
        public int MaxDepotItemNum()
        {
            return ((int)GetGuildItem(MeVo.instance.guildId).info.lvl - 1) * 12 + 48;
        }

        /// <summary>
        /// Stores or replaces the guild under info.id and marks the salary check as stale, since
        /// the guild level it uses may have changed; null input is ignored.
        /// </summary>
        public void SetGuildItem(Proto.GuildBasicInfoMsg_31_6 otherItem)
        {
            if (otherItem != null)
            {
                guildInfoDic[otherItem.info.id] = otherItem;

                NeedCheckSalary = true;

                DataUpdate(UPDATE_GUILD_INFO);
            }
        }

        /// <summary>
        /// Null when no member list is cached for that guild.
        /// </summary>
        public Proto.GuildMemberListMsg_31_7 GetGuildMembersList(uint guildId)
        {
            if (guildMembersDic.ContainsKey(guildId))
            {
                return guildMembersDic[guildId];
            }
            return null;
        }

        public void UpdateContribute()
        {
            DataUpdate(UPDATE_STORAGE_CONTRIBUTE);
        }

        /// <summary>
        /// Linear search by role id; returns the first match or null.
        /// </summary>
        public PCustomDataType.PGuildMember GetMember(List<PCustomDataType.PGuildMember> List, ulong id)
        {
            foreach (PCustomDataType.PGuildMember member in List)
            {
                if (id == member.id)
                {
                    return member;
                }
            }
            return null;
        }

        /// <summary>
        /// Clears the whole dictionary first, so member lists of at most one guild are cached at a
        /// time. For the player's own guild the player's entry is moved to index 0. Each message
        /// replaces the stored one, and GetGuildMembersInfo reads its page to request the next.
        /// </summary>
        public void SetGuildMembersList(Proto.GuildMemberListMsg_31_7 guildMember)
        {
            guildMembersDic.Clear();
            guildMembersDic.Add(guildMember.guildId, guildMember);
            if (guildMember.guildId == MeVo.instance.guildId)
            {
                PCustomDataType.PGuildMember meVO;
                for (int i = 0; i < guildMembersDic[guildMember.guildId].list.Count; i++)
                {
                    meVO = guildMembersDic[guildMember.guildId].list[i];
                    if (meVO.id == MeVo.instance.Id)
                    {
                        guildMembersDic[guildMember.guildId].list.RemoveAt(i);
                        guildMembersDic[guildMember.guildId].list.Insert(0, meVO);
                        break;
                    }
                }
            }

            DataUpdate(UPDATE_GUILD_MEMBERS);
        }

        /// <summary>
        /// Writes the new fund into the player's cached guild info and raises UPDATE_GUILD_INFO
        /// only when that info is cached.
        /// </summary>
        public void UpdateBuyFund(uint fund)
        {
            GuildBasicInfoMsg_31_6 myGuild = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (myGuild != null && myGuild.other != null)
            {
                myGuild.other.fund = fund;
                DataUpdate(UPDATE_GUILD_INFO);
            }
        }

        /// <summary>
        /// Comparer: members with lastLogoutTime 0 come first, then lower position values, then
        /// higher levels; equal on all three gives 0.
        /// </summary>
        private int SortGuildMember(PCustomDataType.PGuildMember a, PCustomDataType.PGuildMember b)
        {
            if (a.lastLogoutTime == 0 && b.lastLogoutTime > 0)
            {
                return -1;
            }
            else if (a.lastLogoutTime > 0 && b.lastLogoutTime == 0)
            {
                return 1;
            }
            else if (a.position < b.position)
            {
                return -1;
            }
            else if (a.position > b.position)
            {
                return 1;
            }
            else if (a.lvl > b.lvl)
            {
                return -1;
            }
            else if (a.lvl < b.lvl)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Groups LogData entries by DateTime.Day (1 to 31) of their time, so entries with the same
        /// day number share one list. The dictionary is then rebuilt in descending day-number
        /// order. Expects LogData to be set.
        /// </summary>
        public Dictionary<int, List<PCustomDataType.PGuildLog>> GetLogsInfo()
        {
            Dictionary<int, List<PCustomDataType.PGuildLog>> dic = new Dictionary<int, List<PCustomDataType.PGuildLog>>();
            Proto.GuildLogMsg_31_15 msgLogs = LogData;
            for (int i = 0; i < msgLogs.list.Count; i++)
            {
                DateTime time = TimeUtil.GetTime(msgLogs.list[i].time);
                if (dic.ContainsKey(time.Day))
                {
                    dic[time.Day].Add(msgLogs.list[i]);
                }
                else
                {
                    dic[time.Day] = new List<PCustomDataType.PGuildLog>();
                    dic[time.Day].Add(msgLogs.list[i]);
                }
            }
            if (dic.Count > 0)
            {
                dic = dic.OrderByDescending(g => g.Key).ToDictionary(g => g.Key, g => g.Value);
            }

            return dic;
        }

        /// <summary>
        /// 更新公会祭祀灵兽信息
        /// </summary>
        public void UpdateAnimalInfo(GuildAnimalMsg_31_63 info)
        {
            // Replaces the animal info and raises UPDATE_GUILD_ANIMAL_INFO.
            GuildAnimalInfo = info;
            DataUpdate(UPDATE_GUILD_ANIMAL_INFO);
        }

        /// <summary>
        /// Feed type and the animal level at the time of the feed request, stored by
        /// FeedGuildAnimal before it sends.
        /// </summary>
        private byte feedType = 0;
        private byte feedLevel = 0;
        public void UpdateFeedAnimal()
        {
            
        }

        public void UpdateGuildPrayInfo(UInt16 count)
        {
            // Stores the prayer count under the UPDATE_GUILD_DUNGE_GRAY code.
            this.AnimalPrayCount = count;
            DataUpdate(UPDATE_GUILD_DUNGE_GRAY);
        }

        public void CreateGuild(string name, uint icon, string announcement)
        {
            MemoryStream stream = Proto.Module_31.write_31_1(name, icon, announcement);
            AppNet.gameNet.send(stream);
        }

        public void ChangeGuildName(string newName)
        {
            MemoryStream stream = Proto.Module_31.write_31_66(newName);
            AppNet.gameNet.send(stream);
        }

        public void DismissGuild()
        {
            MemoryStream stream = Proto.Module_31.write_31_2();
            AppNet.gameNet.send(stream);
        }

        public void ManageGuild(byte operation, ulong roleId, byte pos = 0)
        {
            MemoryStream stream = Proto.Module_31.write_31_3(operation, roleId, pos);
            AppNet.gameNet.send(stream);
        }

        public void LeaveGuild()
        {
            MemoryStream stream = Proto.Module_31.write_31_4();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 修改公会公告
        /// </summary>
        /// <param name="announcement"></param>
        public void ModifyGuildNotice(string announcement)
        {
            MemoryStream stream = Proto.Module_31.write_31_5(announcement);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求公会信息
        /// </summary>
        public void GetGuildBaseInfo(uint guildId)
        {
            MemoryStream stream = Proto.Module_31.write_31_6(guildId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求公会成员信息
        /// </summary>
        /// <param name="guildId"></param>
        public void GetGuildMembersInfo(uint guildId, bool fromFirst = false)
        {
            // Page requested from the server, starting at 1.
            byte nextPage = 1;
            // fromFirst drops the cached list so the request starts again at page 1. Otherwise the
            // next page follows the cached one, e.g. cached page 2 requests page 3. The byte cast
            // wraps past 255.
            if (fromFirst)
            {
                guildMembersDic.Remove(guildId);
            }
            else if (guildMembersDic.ContainsKey(guildId))
            {
                nextPage = (byte)(guildMembersDic[guildId].page + 1);
            }
            MemoryStream stream = Proto.Module_31.write_31_7(guildId, nextPage);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 其他公会列表
        /// </summary>
        public void GetOtherGuildInfo(ushort page, bool mask)
        {
            MemoryStream stream = Proto.Module_31.write_31_8(page, mask);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 公会商城补充资金
        /// </summary>
        public void BuyFund()
        {
            MemoryStream stream = Proto.Module_31.write_31_60();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Closes the waiting view and marks the other-guild list as page 2 of 2, then tells
        /// listeners to redraw. Expects GuildOtherList to be set.
        /// </summary>
        private void NextPage()
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            this.GuildOtherList.page = 2;
            this.GuildOtherList.sum = 2;
            this.DataUpdate(UPDATE_OTHERGUILD_LIST);
        }

        /// <summary>
        /// 通过名字搜索公会
        /// </summary>
        /// <param name="guildName"></param>
        public void FindGuildByName(string guildName)
        {
            MemoryStream stream = Proto.Module_31.write_31_9(guildName);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 通过会长名字搜索公会
        /// </summary>
        /// <param name="ownerName"></param>
        public void FindGuildByOwner(string ownerName)
        {
            MemoryStream stream = Proto.Module_31.write_31_10(ownerName);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 通过id搜索公会
        /// </summary>
        /// <param name="guildId"></param>
        public void FindGuildByGuildId(uint guildId)
        {
            MemoryStream stream = Proto.Module_31.write_31_20(guildId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求通知公会信息
        /// </summary>
        public void UpdateState(uint id, uint value)
        {
            if (id == 1)
            {
                canSign = value == 1;
            }
            else if (id == 2)
            {
                canSalary = value == 1;
            }
            else if (id == 3)
            {
                canApplay = value == 1;
            }
            else if (id == 4)
            {
                levelUpTime = value;
            }
            else if (id == 5)
            {
                blessTime = value;
            }
            else if (id == 6)
            {
                salaryTime = value;
            }
            else if (id == 7)
            {
                perActivity = value;
            }
            else if (id == 8)
            {
                hiringTime = value;
            }
            else if (id == 9)
            {
                applyTime = value;
            }
            else if (id == 10)
            {
                clearActivityTime = value;
            }
            DataUpdate(UPDATE_STATE);
        }

        /// <summary>
        ///  请求加入公会
        /// </summary>
        /// <param name="guildId"></param>
        public void JoinGuild(uint guildId)
        {
            MemoryStream stream = Proto.Module_31.write_31_11(guildId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 副会长/长老请求审核列表
        /// </summary>
        public void VerifyGuildList()
        {
            MemoryStream stream = Proto.Module_31.write_31_12();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Sends the clear-verify request; UpdateClearVerifyList clears the local list.
        /// </summary>
        public void ClearVerifyList()
        {
            MemoryStream stream = Proto.Module_31.write_31_54();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="result">true为同意，false为拒绝</param>
        public void Verify(ulong roleId, bool result)
        {
            MemoryStream stream = Proto.Module_31.write_31_13(roleId, result);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 获取日志信息
        /// </summary>
        public void GetLogList()
        {
             // Always asks for page 1 of the log.
             byte nextPage = 1;

            MemoryStream stream = Proto.Module_31.write_31_15(nextPage);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 领取膜拜奖励
        /// </summary>
        public void GetMobaiReward()
        {
            MemoryStream stream = Proto.Module_31.write_31_22();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 膜拜
        /// </summary>
        public void Mobai(ulong toRoleId, byte mobaiType)
        {
            MemoryStream stream = Proto.Module_31.write_31_21();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 会长设置存储公会设置
        /// </summary>
        /// <param name="levelLimit"></param>
        /// <param name="autoAccept"></param>
        public void ModifySetting(byte levelLimit,byte autoAccept)
        {
            MemoryStream stream = Proto.Module_31.write_31_17(levelLimit, autoAccept);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 获取本人公会贡献
        /// </summary>
        public void RequestGuildContribution()
        {
            MemoryStream stream = Proto.Module_31.write_31_30();
            AppNet.gameNet.send(stream);
        }

        public void RequestSkillInfo()
        {
            MemoryStream stream = Proto.Module_31.write_31_36();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 公会技能升级
        /// </summary>
        public void LearnSkill(uint skillId)
        {
            MemoryStream stream = Proto.Module_31.write_31_37(skillId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Sums data_fixed per property key over all guild skills, so two skills on the same
        /// property with 50 and 30 give one entry of 80, and hands the totals to
        /// GoodsConst.CalcFightPoint. No skills received yet gives 0.
        /// </summary>
        public uint GetGuildSkillFightPoint()
        {
            if (GuildSkills == null)
            {
                return 0;
            }
            Dictionary<PropertyConst, int> skillDic = new Dictionary<PropertyConst,int>();
            SysSkillBaseVo skillVo;
            foreach (uint id in GuildSkills)
            {
                skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(id);
                PropertyConst key = (PropertyConst)skillVo.key;
                if (skillDic.ContainsKey(key))
                {
                    skillDic[key] += skillVo.data_fixed;
                }
                else
                {
                    skillDic.Add(key, skillVo.data_fixed);
                }
            }
            return GoodsConst.CalcFightPoint(skillDic, true);
        }

        /// <summary>
        /// 请求个人公会贡献
        /// </summary>
        public void GuildDevotionInfo()
        {
            MemoryStream stream = Proto.Module_31.write_31_38();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求祈福信息
        /// </summary>
        public void RequestPrayInfo()
        {
            MemoryStream stream = Proto.Module_31.write_31_82();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 公会祈福
        /// </summary>
        public void Pray(byte type)
        {
            MemoryStream stream = Proto.Module_31.write_31_83(type);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 一键申请公会
        /// </summary>
        public void OnekeyApply(List<uint> applyIds)
        {
            MemoryStream stream = Proto.Module_31.write_31_44(applyIds);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 获取公会礼包信息
        /// </summary>
        public void GetGuildGiftInfo()
        {
            MemoryStream stream = Proto.Module_31.write_31_45();
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 琴仕小精灵
        /// </summary>
        /// <param name="type"></param>
        public void GetMemberList(byte type)
        {
            // Paged per box type: the next page follows the page cached for that type, or is 1
            // when nothing is cached; ClearMemberList resets it.
            byte nextPage = 1;
            if (GuildMembers.ContainsKey(type))
            {
                nextPage = (byte)(GuildMembers[type].page + 1);
            }
            MemoryStream stream = Proto.Module_31.write_31_53(type, nextPage);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 琴仕仓库
        /// </summary>
        public void GetDepotInfo()
        {
            // Requests storage info; the reply goes to UpdateDepotItems.
            AppNet.gameNet.send(Proto.Module_31.write_31_51());
        }

        public void ContributeItems(List<PCustomDataType.PKeyValue> kvs)
        {
            MemoryStream stream = Proto.Module_31.write_31_52(kvs);
            AppNet.gameNet.send(stream);
        }

        public void DepotAuctionItem(uint id, uint price)
        {
        }

        public void DelGuildDepotItem(uint id)
        {
            MemoryStream stream = Proto.Module_31.write_31_59(id);
            AppNet.gameNet.send(stream);
        }

        public void GetGuildAnimalInfo()
        {
            // Sent only when function 215 is open; GetDungeonPray uses the same gate.
            if (!GameConfig.isFuncOpen(215)) return;
            MemoryStream stream = Proto.Module_31.write_31_63();
            AppNet.gameNet.send(stream);
        }

        public void GetDungeonPray()
        {
            if (!GameConfig.isFuncOpen(215)) return;
            MemoryStream stream = Proto.Module_31.write_31_65();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Stores the feed type and current animal level before sending, so GuildAnimalInfo must be
        /// set.
        /// </summary>
        public void FeedGuildAnimal(byte type)
        {
            feedType = type;
            feedLevel = GuildAnimalInfo.lvl;
            MemoryStream stream = Proto.Module_31.write_31_64(type);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Removes the first storage item with that id, asks again for gift info and records the id
        /// for listeners of UPDATE_DELETE_DEPOT_ITEM. Expects StorageItems to be set.
        /// </summary>
        public void UpdateDelDepotItem(uint id)
        {
            for (int i = 0; i < StorageItems.Count; i++)
            {
                if (StorageItems[i].id == id)
                {
                    StorageItems.RemoveAt(i);
                    break;
                }
            }
            GetGuildGiftInfo();
            this.DelDepotItemId = id;
            this.DataUpdate(UPDATE_DELETE_DEPOT_ITEM);
        }

        /// <summary>
        /// Builds one storage log line from date, role, action and goods name. The name comes from
        /// the equip table for equips and the item table otherwise, and a count above 1 adds a
        /// suffix such as "*3".
        /// </summary>
        public string GetStorageLogContent(PCustomDataType.PGuildStorageLog storageLog)
        {
            string time = TimeUtil.GetTimeYyyymmdd(storageLog.logTime);
            string action = GetActionName(storageLog.opType);
            var goodsName = GoodsConst.IsEquip(storageLog.itemId) ? BaseDataMgr.instance.getEquipVo(storageLog.itemId).name
                                                                  : BaseDataMgr.instance.GetDataById<SysItemVo>(storageLog.itemId).name;
            goodsName = storageLog.itemNum > 1 ? goodsName + string.Format("*{0}", storageLog.itemNum) : goodsName;
            return string.Format(LanguageManager.GetWord("GuildStorageLog"), time, storageLog.roleName, action, goodsName);
        }

        /// <summary>
        /// Op types 1, 2 and 3 map to donate, exchange and destroy texts; any other type gives an
        /// empty string.
        /// </summary>
        private string GetActionName(uint type)
        {
            switch(type)
            {
                case 1:
                    return "捐献了";
                case 2:
                    return "兑换了";
                case 3:
                    return "销毁了";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Upsert by npc id; no event is raised.
        /// </summary>
        public void UpdateRobberInfo(Proto.GuildRobberMapInfoMsg_31_56 robberInfo)
        {
            if (robberInfos.ContainsKey(robberInfo.npc))
            {
                robberInfos[robberInfo.npc] = robberInfo;
            }
            else
            {
                robberInfos.Add(robberInfo.npc, robberInfo);
            }
        }

        /// <summary>
        /// Formats current and max robber count for a known npc, otherwise returns a fixed text.
        /// </summary>
        public string GetRobberStr(uint npcId)
        {
            if (robberInfos.ContainsKey(npcId))
            {
                return string.Format(LanguageManager.GetWord("GuildMode_500"),
                    robberInfos[npcId].num, robberInfos[npcId].maxNum);
            }
            else
            {
                return LanguageManager.GetWord("GuildMode_600");
            }
        }

        /// <summary>
        /// Storage items, logs and score, filled by UpdateDepotItems or the single-field updates
        /// below.
        /// </summary>
        public List<PCustomDataType.PGoods> StorageItems { get; set; }

        public List<PCustomDataType.PGuildStorageLog> StorageLogs { get; set; }

        public uint StorageScore { get; set; }

        //数据处理
        public List<PCustomDataType.PGoods> GetPGoodsByType(uint type, bool canUse, bool canBuy)
        {
            if (StorageItems == null)
            {
                return new List<PCustomDataType.PGoods>();
            }
            bool needEquip = type == 1;
            List<PCustomDataType.PGoods> list = StorageItems.FindAll(delegate(PCustomDataType.PGoods g)
            {
                return GoodsConst.IsEquip(g.goodsId) == needEquip
                       && (canBuy ? CheckCanBuy(g.goodsId) : true)
                       && (canUse ? CheckCanUse(g.goodsId) : true);
            });
            if (type == 1)
            {
                list = list.OrderByDescending(g => BaseDataMgr.instance.GetDataById<SysEquipVo>(g.goodsId).grade)
                    .ThenByDescending(g => BaseDataMgr.instance.GetDataById<SysEquipVo>(g.goodsId).color)
                    .ThenBy(g => g.equip[0].pos).ToList();
            }
            else
            {
                list = list.OrderByDescending(g => BaseDataMgr.instance.GetDataById<SysItemVo>(g.goodsId).subtype == 9 ||
                                                   BaseDataMgr.instance.GetDataById<SysItemVo>(g.goodsId).subtype == 10 ||
                                                   BaseDataMgr.instance.GetDataById<SysItemVo>(g.goodsId).subtype == 11)
                    .ThenByDescending(g => BaseDataMgr.instance.GetDataById<SysItemVo>(g.goodsId).subtype == 5 ||
                        BaseDataMgr.instance.GetDataById<SysItemVo>(g.goodsId).subtype == 6 ||
                                  BaseDataMgr.instance.GetDataById<SysItemVo>(g.goodsId).subtype == 7)
                    .ThenByDescending(g => BaseDataMgr.instance.GetDataById<SysItemVo>(g.goodsId).subtype == 1 ||
                                   BaseDataMgr.instance.GetDataById<SysItemVo>(g.goodsId).subtype == 2 ||
                                   BaseDataMgr.instance.GetDataById<SysItemVo>(g.goodsId).subtype == 3).ToList();
            }
            return list == null ? new List<PCustomDataType.PGoods>() : list;
        }
        /// <summary>
        /// Equips need the player's job and a level at or below the player's; plain items need only
        /// the level.
        /// </summary>
        private bool CheckCanUse(uint goodsId)
        {
            if (GoodsConst.IsEquip(goodsId))
            {
                SysEquipVo vo = BaseDataMgr.instance.getEquipVo(goodsId);
                return vo.job == MeVo.instance.job
                    && vo.lvl <= MeVo.instance.Level;
            }
            else
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                return vo.lvl <= MeVo.instance.Level;
            }
        }
        /// <summary>
        /// Storage points of one unit, read from the equip or item table.
        /// </summary>
        public uint GetStorageScoreById(uint goodsId)
        {
            if (GoodsConst.IsEquip(goodsId))
            {
                return BaseDataMgr.instance.getEquipVo(goodsId).warehouse_point;
            }
            else
            {
                return BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId).warehouse_point;
            }
        }
        /// <summary>
        /// Affordable when unit points times num fit within StorageScore, e.g. 20 points × 3 = 60
        /// needs a score of at least 60.
        /// </summary>
        public bool CheckCanBuy(uint goodsId, uint num = 1)
        {
            if (GoodsConst.IsEquip(goodsId))
            {
               return BaseDataMgr.instance.getEquipVo(goodsId).warehouse_point * num <= this.StorageScore;
            }
            else
            {
                return BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId).warehouse_point * num <= this.StorageScore;
            }
        }
        public void UpdateStorageScore(uint score)
        {
            StorageScore = score;
            DataUpdate(UPDATE_STORAGE_SCORE);
        }

        public void UpdateLogInfo(List<PCustomDataType.PGuildStorageLog> logInfo)
        {
            StorageLogs = logInfo;
            DataUpdate(UPDATE_STORAGE_LOGS);
        }

        public void UpdateStorageItemsInfo(List<PCustomDataType.PGoods> goodsInfo)
        {
            StorageItems = goodsInfo;
            DataUpdate(UPDATE_STORAGE_ITEM);
        }

        /// <summary>
        /// Replaces items, logs and score from one storage message and raises UPDATE_DEPOT_ITEM
        /// once.
        /// </summary>
        public void UpdateDepotItems(Proto.GuildStorageInfoMsg_31_51 items)
        {
            StorageItems = items.goodsInfo;
            StorageLogs = items.storageLog;
            StorageScore = items.score;
            DataUpdate(UPDATE_DEPOT_ITEM);
        }

        public void UpdateDepotAuction(uint id)
        {
            DepotAuctionId = id;
            DataUpdate(UPDATE_DEPOT_AUCTION);
        }

        /// <summary>
        /// Box-role lists per type, accumulated over pages; GrantRoles holds role ids that received
        /// a box.
        /// </summary>
        Dictionary<byte, Proto.GuildBoxRoleMsg_31_53> GuildMembers = new Dictionary<byte, Proto.GuildBoxRoleMsg_31_53>();
        public List<ulong> GrantRoles = new List<ulong>();

        /// <summary>
        /// The first message for a type is stored; later pages update page and sum and append their
        /// entries. Call ClearMemberList before starting that type from page 1 again, or entries
        /// are added twice.
        /// </summary>
        public void UpdateBoxRoleList(Proto.GuildBoxRoleMsg_31_53 roleList)
        {
            if (!GuildMembers.ContainsKey(roleList.type))
            {
                GuildMembers.Add(roleList.type, roleList);
            }
            else
            {
                GuildMembers[roleList.type].page = roleList.page;
                GuildMembers[roleList.type].sum = roleList.sum;
                GuildMembers[roleList.type].list.AddRange(roleList.list);
            }
            DataUpdate(UPDATE_GUILD_MEMBERS2);
        }

        /// <summary>
        /// Drops the cached list for the type; type 1 also forgets which roles were granted a box.
        /// </summary>
        public void ClearMemberList(byte type)
        {
            GuildMembers.Remove(type);
            if (type == 1)
            {
                GrantRoles.Clear();
            }
        }

        public Proto.GuildBoxRoleMsg_31_53 GetGuildMembers(byte type)
        {
            if (GuildMembers.ContainsKey(type))
            {
                return GuildMembers[type];
            }
            return null;
        }

        /// <summary>
        /// Updates the remaining box count if gift info exists, records the receiver, and asks
        /// again for gift info.
        /// </summary>
        public void UpdatePresentBox(Proto.GuildPresentBoxMsg_31_50 presentBox)
        {
            if (this.GiftInfo != null)
            {
                this.GiftInfo.boxCount = presentBox.restBoxCount;
            }
            this.GrantRoles.Add(presentBox.roleId);
            this.GetGuildGiftInfo();
            DataUpdate(UPDATE_GUILD_MEMBERS2);
        }

        public void UpdateGiftInfo(Proto.GuildWelfareMsg_31_45 msg)
        {
            this.GiftInfo = msg;
            DataUpdate(UPDATE_GIFT_INFO);
        }

        /// <summary>
        /// pos 0 removes the target from the list. Any other pos first sets the current holder of
        /// pos to 100, then gives pos to the target, so a position has only one holder. If pos is
        /// the leader position, the player's own entry becomes 100. Indexes the dictionary
        /// directly, so the player's member list must be cached, and then marks the salary check
        /// stale.
        /// </summary>
        public void UpdateMemberManager(ulong roleId, byte pos)
        {
            ManagerRoleId = roleId;
            ManagerPos = pos;
            Proto.GuildMemberListMsg_31_7 members = guildMembersDic[MeVo.instance.guildId];
            for (int i = 0; i < members.list.Count; i++)
            {
                if (roleId == members.list[i].id)
                {
                    if (pos == 0)
                    {
                        members.list.RemoveAt(i);
                    }
                    else
                    {
                        PCustomDataType.PGuildMember lowPosMember = members.list.Find(o => o.position == pos);
                        if (lowPosMember != null)
                        {
                            lowPosMember.position = 100;
                        }
                        members.list[i].position = pos;
                    }
                }
                else if (members.list[i].id == MeVo.instance.Id && pos == (byte)GuildPosition.LEADER)
                {
                    members.list[i].position = 100;
                }
            }

            NeedCheckSalary = true;

            DataUpdate(UPDATE_MEMBER_MANAGER);
        }

        /// <summary>
        /// Expects GiftInfo to be set; updates the gift count, marks the gift taken, then queues
        /// each gift in the new-items popup and completes it.
        /// </summary>
        public void UpdateGetGift(Proto.GuildGetGiftMsg_31_46 msg)
        {
            this.GiftInfo.giftCount = msg.count;
            this.GiftInfo.canGetGift = false;
            this.DataUpdate(UPDATE_GIFT_INFO);
            for (int i = 0; i < msg.gift.Count; i++)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.gift[i].id, msg.gift[i].count, msg.gift[i].bind);
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }

        /// <summary>
        /// 申请进城升级
        /// </summary>
        public void GuildLevelUp()
        {
            MemoryStream stream = Proto.Module_31.write_31_49();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 悬赏
        /// </summary>
        public void Hiring()
        {
            MemoryStream stream = Proto.Module_31.write_31_21();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 获取职位名称
        /// </summary>
        /// <param name="jobId"></param>
        /// <returns></returns>
        public string GetJobName(byte jobId)
        {
            if (jobId == (byte)GuildPosition.LEADER)
            {
                return LanguageManager.GetWord("GuildMode_100");
            }
            else if (jobId == (byte)GuildPosition.VICE_PRESIDENT)
            {
                return LanguageManager.GetWord("GuildMode_200");
            }
            else if (jobId == (byte)GuildPosition.ELDERLY)
            {
                return LanguageManager.GetWord("GuildMode_300");
            }
            else if (jobId == (byte)GuildPosition.DEFAULT)
            {
                return LanguageManager.GetWord("GuildMode_400");
            }
            else if (jobId == (byte)GuildPosition.KEYER)
            {
                return LanguageManager.GetWord("GuildMode_500");
            }
            else if (jobId / 10 == (byte)GuildPosition.VICE_PRESIDENT)
            {
                return LanguageManager.GetWord("GuildMode_600");
            }
            else if (jobId / 10 == (byte)GuildPosition.ELDERLY)
            {
                return LanguageManager.GetWord("GuildMode_700");
            }
            else if (jobId / 10 == (byte)GuildPosition.DEFAULT)
            {
                return LanguageManager.GetWord("GuildMode_800");
            }
            else if (jobId / 10 == (byte)GuildPosition.KEYER)
            {
                return LanguageManager.GetWord("GuildMode_900");
            }
            else
            {
                return LanguageManager.GetWord("GuildMode_1000");
            }
        }

        /// <summary>
        /// Returns the offline text when any of days, hours, minutes or seconds is positive, and
        /// the online text only for a zero span.
        /// </summary>
        public string GetLogoutTimeStr(TimeProp timeProp)
        {
            int year = timeProp.Days / 365;
            int month = timeProp.Days / 12;
            int day = timeProp.Days;
            int hour = timeProp.Hours;
            int minute = timeProp.Minutes;
            int second = timeProp.Seconds;

            if (day + hour + minute + second > 0)
            {
                return LanguageManager.GetWord("Guild.OffLine");
            }
            else
            {
                return LanguageManager.GetWord("Guild.OnLine");
            }
        }

        /// <summary>
        /// 能否操作
        /// </summary>
        /// <param name="guildPosition"></param>
        /// <returns></returns>
        public bool IsPosition(GuildPosition guildPosition)
        {
            // Exact match only; sub-positions such as 10×P+k do not match P.
            return MeVo.instance.guildPosition == (byte)guildPosition;
        }
        
        /// <summary>
        /// Leader or vice president; CheckPermission below also allows the elder.
        /// </summary>
        public bool CheckPermissionNoneElder()
        {
            byte pos = MeVo.instance.guildPosition;
            return pos == (byte)GuildPosition.LEADER ||
                    pos == (byte)GuildPosition.VICE_PRESIDENT;
        }

        public bool CheckPermission()
        {
            byte pos = MeVo.instance.guildPosition;
            return pos == (byte)GuildPosition.LEADER ||
                pos == (byte)GuildPosition.VICE_PRESIDENT || 
                pos == (byte)GuildPosition.ELDERLY;
        }

        public bool CheckPresident()
        {
            return MeVo.instance.guildPosition == (byte)GuildPosition.LEADER;
        }

        public string GetPositionStr(GuildPosition pos)
        {
            return GetJobName((byte)pos);
        }

        /// <summary>
        /// Template key is "Guild.LogFormat_" plus the log type, and each type group fills it with
        /// different fields. TYPE_14 wraps the name and value in NGUI color tags closed by [-].
        /// TYPE_15/16 look up the item name from param1, and TYPE_7 turns param2 into a position
        /// name.
        /// </summary>
        public string GetLogContent(PCustomDataType.PGuildLog logItem)
        {
            OperLogType t = (OperLogType)logItem.type;
            String content = LanguageManager.GetWord("Guild.LogFormat_" + logItem.type);
            if (t == OperLogType.TYPE_14)
            {
                return string.Format(content, "[96612d]" + logItem.name1 + "[-]", "[925d3c]" + logItem.param1 + "[-]");
            }
            else if (t == OperLogType.TYPE_10 
                || t == OperLogType.TYPE_11
                || t == OperLogType.TYPE_12)
            {
                return content;
            }
            else if (t == OperLogType.TYPE_9 || t == OperLogType.TYPE_6)
            {
                return string.Format(content, logItem.name1, logItem.name2);
            }
            else if (t == OperLogType.TYPE_15||t== OperLogType.TYPE_16)
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(logItem.param1);
                return string.Format(content, logItem.name1, itemVo.name, logItem.param2);
            }
            else if (t == OperLogType.TYPE_3)
            {
                return string.Format(content, logItem.param1);
            }
            else if (t == OperLogType.TYPE_7)
            {
                String pos = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)logItem.param2);
                return string.Format(content, logItem.name2, logItem.name1, pos);
            }
            else
            {
                return string.Format(content, logItem.name1);
            }
        }

        /// <summary>
        /// At or above the guild view's open level the tip shows until the local flag
        /// "Guild_View_Has_Open" is set; below that level it depends on red point 4.
        /// </summary>
        private bool checkNeedTips()
        {
            int openLevel = OpenLevelLimitManager.GetOpenLevel(Singleton<GuildView>.Instance.panelID);
            if (MeVo.instance.Level >= openLevel)
            {
                bool hasOpened = com.game.Public.LocalVar.LocalVarManager.GetBool("Guild_View_Has_Open");
                return !hasOpened;
            }
            return RedPoints.Contains(4);
        }

        /// <summary>
        /// Requests the first member page only when the player has a guild and no member list is
        /// cached for it.
        /// </summary>
        public void CheckMemberInfos()
        {
            if (MeVo.instance.guildId > 0 && GetGuildMembersList(MeVo.instance.guildId) == null)
            {
                Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId, false);
            }
        }

        /// <summary>
        /// A level counts as maximum when the table has no row for level + 1.
        /// </summary>
        public bool CheckIsMaxLevel(uint level)
        {
            SysGuildLevelVo nextLevelVo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(level + 1);
            return nextLevelVo == null;
        }

        public bool openActivityView = false;

        /// <summary>
        /// Cost and remaining times from the server; UpdateHiringSuccess subtracts the stored cost
        /// from the guild fund.
        /// </summary>
        internal void UpdateHiringInfo(uint cost, byte times)
        {
            hiringCost = cost;
            hiringTimes = times;
        }

        public uint hiringCost = 0;
        public byte hiringTimes = 0;

        internal void GetHiringInfo()
        {
            MemoryStream stream = Proto.Module_31.write_31_22();
            AppNet.gameNet.send(stream);
        }

        internal void UpdateHiringSuccess()
        {
            Proto.GuildBasicInfoMsg_31_6 myGuildInfo = GetGuildItem(MeVo.instance.guildId);
            if (myGuildInfo != null && myGuildInfo.other != null)
            {
                myGuildInfo.other.fund -= hiringCost;
            }
            // Subtracts the last hiring cost from the cached fund when guild info is cached, then
            // raises UPDATE_HIRING.
            DataUpdate(Singleton<GuildMode>.Instance.UPDATE_HIRING);
        }
        
        /// <summary>
        /// Splits "icon#name" on '#', e.g. "3#Name" gives {"3", "Name"}; a string without '#' gives
        /// {"0", str}.
        /// </summary>
        public string[] GetGuildNameIcon(string str)
        {
            if(str.Contains("#"))
            {
                return str.Split('#');
            }
            return new string[]{"0", str};
        }

        /// <summary>
        /// Eight flag colors, indexed 1-based by two-digit fields of a flag id in SetFlag.
        /// </summary>
        public UnityEngine.Color[] colors = new UnityEngine.Color[]
        {
            ColorConst.flagColor1,
            ColorConst.flagColor2,
            ColorConst.flagColor3,
            ColorConst.flagColor4,
            ColorConst.flagColor5,
            ColorConst.flagColor6,
            ColorConst.flagColor7,
            ColorConst.flagColor8,
        };
        /// <summary>
        /// Reads the flag id as decimal fields: id / 1000000 picks the base sprite, id / 10000 %
        /// 100 its color, id / 100 % 100 the icon sprite and id % 100 the icon color. For 1010101
        /// this gives base 1, color index 0, icon 1, color index 0. Color fields must be 1 to 8 to
        /// stay inside colors; id 0 is treated as 1010101.
        /// </summary>
        public void SetFlag(UISprite sp, uint id)
        {
            if (id == 0)
            {
                id = 1010101;
            }
            sp.spriteName = "jz_qz" + id / 1000000;
            sp.color = colors[id / 10000 % 100 - 1];
            UISprite icon = NGUITools.FindInChild<UISprite>(sp.gameObject, "icon");
            icon.spriteName = "jz_hw" + id / 100 % 100;
            icon.color = colors[id % 100 - 1];
        }

        /// <summary>
        /// MTaskTime becomes an absolute server timestamp, now plus the remaining seconds. The
        /// experience module is told about activity button 188 with the current IsMTaskMatch.
        /// </summary>
        internal void UpdateMTaskState(byte state, uint time)
        {
            IsMTaskOpened = state == 1;
            MTaskTime = com.game.module.SystemData.ServerTime.Instance.Timestamp + (int)time;
            DataUpdate(UPDATE_MTASK_INFO);
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(ExperienceMode.UPDATE_EXPERIENCE_BTN_STATE, new ExperienceActBtnUpdateEvent(188, IsMTaskMatch));
        }

        internal void UpdateMTaskScore(uint score)
        {
            MTaskScore = score;
            DataUpdate(UPDATE_MTASK_SCORE);
        }

        /// <summary>
        /// Sets totalDevotion before Devotion because the Devotion setter copies both into the
        /// player's member entry.
        /// </summary>
        public void UpdateGuildDevotionInfo(GuildDevotionInfoMsg_31_38 message)
        {
            Singleton<GuildMode>.Instance.totalDevotion = message.totalDevotion;
            Singleton<GuildMode>.Instance.Devotion = message.devotion;
            DataUpdate(UPDATE_GUILD_DEVOTIONINFO);
        }

        public uint GuildCount;

        /// <summary>
        /// Stores the count without raising an update event.
        /// </summary>
        public void UpdateGuildNum(uint num)
        {
            GuildCount = num;
        }
    }
}
