/*
 * Client-side model for the gift and activity features, run as a singleton through BaseMode.
 * Request methods only build a packet with a Module_29 or Module_89 writer and send it with
 * gameNet. Update handlers store the server's reply, recompute tip flags from config tables in
 * BaseDataMgr, and call DataUpdate with one of the byte codes below so listeners can refresh.
 * Facebook invite lists are saved in LocalVarManager as strings joined by "#@$", under keys built
 * from the current server month. Several handlers change lists that an earlier reply stored, so
 * the info reply must arrive first: UpdateAward needs Status, and UpdateGetOnlineGift needs
 * OnlineGiftList.
 */
using Assets.Scripts.com.game.module.Activity;
using com.game.module.test;
using com.game;
using static com.game.AppNet;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.start;
using com.game.utils;
using com.game.vo;
using LitJson;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Com.Game.Module.Activity
{
	public partial class ActivityMode: BaseMode<ActivityMode> 
	{
		/// <summary>
		/// Listeners tell changes apart by these codes, so each value should stand for one kind of
		/// update. 10 is not used, and 255 is the largest value a byte can hold.
		/// </summary>
		public const byte UPDATE_AWARD_INFO = 1;				//更新签到信息
		public const byte UPDATE_GET_AWARD = 2;					//更新领取签到
		public const byte ONLINE_GIFT_INFO = 3;					//在线礼包信息
		public const byte ONLINE_GIFT_AWAR = 4;					//领取在线礼包奖励
		public const byte LEVEL_GIFT_INFO = 5;					//级别礼包信息
		public const byte LEVEL_GIFT_AWAR = 6;					//领取级别礼包奖励
		public const byte GONGGAO_INFO = 7;						//公告礼包信息
		public const byte ZHANLI_GIFT_INFO = 8;					//战力礼包信息
		public const byte ZHANLI_GIFT_AWAR = 9;					//领取战力礼包奖励
        public const byte BIND_AWARDS = 11;                     //SDK绑定福利
        public const byte UPDATE_FACEBOOK_INVITE = 12;          //获取FB Invite信息
        public const byte UPDATE_FACEBOOK_INVITE_AWARD = 13;    //领取FB Invite礼包
        public const byte UPDATE_INVITATIONCODE = 14;				//更新邀请码
        public const byte UPDATE_CODETARGETS = 15;				//更新邀请码奖励
        public const byte UPDATE_SDK_BIND_REWARD_STATE = 16;    //SDK绑定福利


		public const byte UPDATE_HPFL = 17;						//送增值活动
		public const byte UPDATE_LOGIN_REWARD_ID = 18;			//更新登录签到下一个领取的物品

		public const byte UPDATE_GIFT_RETURN = 19;              //消耗返礼
        public const byte UPDATE_RETURN_LANDING = 20;			//返还元宝限时活动
        public const byte UPDATE_GIFT_RETURN_LANDING = 21;		//返还元宝限时活动
        public const byte UPDATE_ATTENTIONWX = 22;              //关注微信有礼
        public const byte UPDATE_HUNDRED_GIFT = 23;              //百充联动整合
        public const byte UPDATE_LOGIN_LIMIT_TIME = 100;			//登录限时领取
        public const byte UPDATE_LOGIN_LIMIT_TIME2 = 200;		//登录限时领取
        public const byte SHOW_COMPETE_ACTIVITY		= 201;		//显示对战活动
        public const byte HIDE_COMPETE_ACTIVITY		= 202;		//隐藏对战活动
        public const byte GOAL_REWARD_STATE			= 203;		//目标奖励领取状态
        public const byte CLOSE_FUN_CHANGED			= 204;		//功能屏蔽
        public const byte UPDATE_TICKESTS_BUYSUCC	= 255;		//门票购买成功/或者到账
        /// <summary>
        /// Static, so it is shared across instances. UpdateGiftReturn sets it to false when the
        /// server sends an empty list, and nothing in this class sets it back to true.
        /// </summary>
        public static bool IsShowGiftReturnTips = true;

        public void Update_TickBuySucc()
        {
            DataUpdate(UPDATE_TICKESTS_BUYSUCC);
        }

        /// <summary>
        /// Stays null until UpdateRankOpenInfo or the RankOpenList setter assigns it. Several
        /// methods below read it without a null check.
        /// </summary>
        private List<PRankActivity> rankOpenList = null;
        private bool _HaveOpenRankActivity;
        public bool HaveOpenRankActivity
        {
            get { return _HaveOpenRankActivity; }
            // The setter acts on every assignment, even when the value does not change. Setting
            // false raises HIDE_COMPETE_ACTIVITY again, and setting true sends a new rank-info
            // request each time.
            set
            {
                if (_HaveOpenRankActivity != value)
                {
                    _HaveOpenRankActivity = value;
                }
                if (!_HaveOpenRankActivity)
                {
                    ActivityMode.Instance.DataUpdate(HIDE_COMPETE_ACTIVITY);
                }
                else
                {
                    ActivityControl.Instance.RequestRankOpenActivityInfo();
                }
            }
        }

        public bool ShowRankActiviyTip { get; set; }
        public bool IsOpenActivity = false;

        public string hpflUrl = string.Empty;
        public byte hpflState = 2;

        private uint _timestamp;
        private bool showHHHdHolidayCelebrations;
        public bool ShowHHHdHolidayCelebrations
        {
            get
            {
                // Needs both the flag from UpdateReward and a _timestamp that is still later than
                // server time.
                return showHHHdHolidayCelebrations && _timestamp > ServerTime.Instance.Timestamp;
            }
        }
        public bool isOpenHolidayCelebrations = false;

        /// <summary>
        /// Sets needCheakLoginTips so the login tips are checked again, then recomputes the holiday
        /// flag. The flag is true only while the activity has not reached endTime and at least one
        /// day has state 1. For example, with endTime in the future and states [2,1,0], the loop
        /// stops at the second entry and sets it to true.
        /// </summary>
        public void UpdateReward(PLoginActivity pLoginActivity)
        {
            needCheakLoginTips = true;
            showHHHdHolidayCelebrations = false;

            if (pLoginActivity.endTime > ServerTime.Instance.Timestamp)
            {
                for (int i = 0; i < pLoginActivity.status.Count; i++)
                {
                    if (pLoginActivity.status[i].state == 1)
                    {
                        showHHHdHolidayCelebrations = true;
                        break;
                    }
                }
            }

            DataUpdate(UPDATE_LOGIN_LIMIT_TIME2);
        } 

        public SysListActivityVo GetActivityVoByType(uint type)
        {
            // Maps a rank type to its activity id, then to the first config row whose type equals
            // that id. Find returns the default when no row matches, and the .id access here
            // requires that RankOpenList holds an entry of this rankType.
            uint id = RankOpenList.Find(o => { return o.rankType == type; }).id;
            List<SysListActivityVo> activityVos = BaseDataMgr.instance.GetDataListByType<SysListActivityVo>();

             return activityVos.Find(o => { return o.type == id; });

        }

        public List<PRankActivity> RankOpenList
        {
            get { return rankOpenList; }
            set
            {
                rankOpenList = value;
            }
        }

        public bool IsOpen
        {
            get { return OpenLevelLimitManager.CheckOpenState(302, false); }
        }

        public bool ShowSevenDay
        {
            get
            {
                // Also depends on Status, so UpdateDayInfo must have run first. The level
                // threshold is read from a SysGuideLimitVo row.
                return Status.Count < 7 && MeVo.instance.Level >= BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(313).lvl;
            }
        }

        /// <summary>
        /// Builds the competition list shown to the player. Open activities come first, with full
        /// data, followed by placeholders for config types that are not open. The first placeholder
        /// is flagged isNext.
        /// </summary>
        public List<CompeteRankVo> GetCompeteRank()
        {
            List<CompeteRankVo> rankVos = new List<CompeteRankVo>();
            List<SysListActivityVo> activityVos = BaseDataMgr.instance.GetDataListByType<SysListActivityVo>();
            List<SysListActivityVo> typeVos = new List<SysListActivityVo>();
            // Keeps the first row of each run of equal types, which assumes the config rows are
            // grouped by type. For example, types 1,1,2,2,3 give [1,2,3]. Because lastType starts
            // at 0, a leading run of type 0 would be skipped.
            int lastType = 0;
            foreach (SysListActivityVo vo in activityVos)
            {
                if (vo.type != lastType)
                {
                    typeVos.Add(vo);
                    lastType = vo.type;
                }
            }

            foreach (PRankActivity rank in RankOpenList)
            {
                // An open rank's id matches a config type. Removing the match means the loop below
                // only sees types that are not open. For example, with types [1,2,3] and open id
                // 2, the output is [2, 1 as next, 3].
                int index = typeVos.FindIndex(o => { return o.type == (int)rank.id; });
                if (index == -1)
                    continue;

                SysListActivityVo vo = typeVos[index];
                typeVos.RemoveAt(index);
                CompeteRankVo rankVo = new CompeteRankVo();
                rankVo.name = vo.tab;
                rankVo.endTime = (int)rank.endTime;
                rankVo.myRank = rank.myRank;
                rankVo.desc = vo.desc;
                rankVo.rankType = rank.id;
                rankVo.info = rank;
                rankVo.tex_flag = "xf_" + vo.type;
                rankVo.panelId = vo.guide;
                rankVo.rankRole = rank.role;
                rankVos.Add(rankVo);
            }

            for (int i = 0; i < typeVos.Count; i++)
            {
                SysListActivityVo vo = typeVos[i];
                CompeteRankVo rankVo = new CompeteRankVo();
                rankVo.isNext = i == 0;
                rankVo.name = vo.tab;
                rankVo.info = new PRankActivity();
                rankVo.info.state = 0;
                rankVos.Add(rankVo);
            }
            return rankVos;
        }

        /// <summary>
        /// When IsOpenActivity was set before the request, this reply opens the competition view
        /// and clears the flag instead of showing or hiding the entry icon.
        /// </summary>
        public void UpdateRankOpenInfo(List<PRankActivity> list)
        {
            RankOpenList = list;
            if (!IsOpenActivity)
            {
                if (CheckRankOpenState())
                {
                    ActivityMode.Instance.DataUpdate(SHOW_COMPETE_ACTIVITY);
                    ShowRankActiviyTip = CheckRankOpenHHHD();
                }
                else
                {
                    ActivityMode.Instance.DataUpdate(HIDE_COMPETE_ACTIVITY);
                }
            }
            else
            {
                IsOpenActivity = false;
                CompeteActivityView.Instance.OpenView();
            }
        }

        /// <summary>
        /// True when at least one rank activity has state 1. Both a null list and an empty list
        /// give false.
        /// </summary>
        public bool CheckRankOpenState()
        {
            if (RankOpenList == null || RankOpenList.Count == 0)
                return false;

            foreach (PRankActivity rank in RankOpenList)
            {
                if (rank.state == 1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// This method finds the rank by rankType, while UpdateGoalRewardGetState and
        /// CheckRankHHHDByType match on id. Nothing happens when no rank matches.
        /// </summary>
        public void UpdateGoalRewardState(uint type, List<PKeyValue> goalState)
        {
            if (RankOpenList == null)
                return;

            PRankActivity rank = RankOpenList.Find(o => { return o.rankType == type; });
            if (rank == null)
                return;

            rank.goalReward = goalState;
            DataUpdate(GOAL_REWARD_STATE);
            ShowRankActiviyTip = CheckRankOpenHHHD();
        }

        /// <summary>
        /// Marks one goal as claimed by setting val to 2. The tip checks below only count val 1 as
        /// claimable, so the red-dot flag is recomputed right after.
        /// </summary>
        public void UpdateGoalRewardGetState(uint type, uint goalId)
        {
            PRankActivity rank = RankOpenList.Find(o => { return o.id == type; });
            if (rank != null)
            {
                List<PKeyValue> goalReward = rank.goalReward;
                PKeyValue goal = goalReward.Find(o => { return o.key == goalId; });
                if (goal != null)
                {
                    goal.val = 2;
                    DataUpdate(GOAL_REWARD_STATE);
                    ShowRankActiviyTip = CheckRankOpenHHHD();
                }
            }
        }

        /// <summary>
        /// True only for a rank with state 1 that still has a goal with val 1. Unlike
        /// CheckRankOpenHHHD, it looks at a single activity.
        /// </summary>
        public bool CheckRankHHHDByType(uint type)
        {
            PRankActivity rank = RankOpenList.Find(o => { return o.id == type; });
            if (rank != null && rank.state == 1)
            {
                foreach (PKeyValue goal in rank.goalReward)
                {
                    if (goal.val == 1)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Private variant that scans every rank, used to refresh ShowRankActiviyTip after any goal
        /// change.
        /// </summary>
        private bool CheckRankOpenHHHD()
        {
            foreach (PRankActivity rank in RankOpenList)
            {
                if (rank.state == 1)
                {
                    foreach (PKeyValue goal in rank.goalReward)
                    {
                        if (goal.val == 1)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Type 2 activities compare restTime with Time.time, which counts seconds since the game
        /// started. Other types show a tip when any day has state 1. An id that is not present, or
        /// a null entry, gives false.
        /// </summary>
        public bool CheckActTips(uint id)
        {
            if (loginActivityList.ContainsKey(id))
            {
                PLoginActivity activity = loginActivityList[id];
                if (activity == null)
                    return false;

                if (activity.type == 2)
                {
                    if (activity.restTime < Time.time)
                        return true;
                }
                else
                {
                    foreach (PLoginActivityState state in loginActivityList[id].status)
                    {
                        if (state.state == 1)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clears needCheakLoginTips and recomputes LoginReturnTips from scratch over all stored
        /// login activities, with the same rules as CheckActTips. The loop does not stop early, but
        /// the result is the same.
        /// </summary>
        public bool CheckLoginTips()
        {
            needCheakLoginTips = false;
            LoginReturnTips = false;
            foreach (KeyValuePair<uint, PLoginActivity> pair in loginActivityList)
            {
                if (pair.Value.type == 2)
                {
                    if (pair.Value.restTime < Time.time)
                        LoginReturnTips = true;
                }
                else
                {
                    for (int i = 0; i < pair.Value.status.Count; i++)
                    {
                        if (pair.Value.status[i].state == 1)
                            LoginReturnTips = true;
                    }
                }
            }
            return LoginReturnTips;
        }

        /// <summary>
        /// Both bounds are strict, so the exact start and end seconds count as outside the window.
        /// </summary>
        public bool CheckLoginActInTimeSpan(uint id)
        {
            if (loginActivityList.ContainsKey(id))
            {
                int now = ServerTime.Instance.Timestamp;
                if (loginActivityList[id].startTime < now && loginActivityList[id].endTime > now)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the 0-based index of the first day among the first min(7, Day) days whose
        /// 1-based number is missing from Status. It returns 10 when none is missing. For example,
        /// with Day=3 and Status=[1,3], i=1 fails the check and 1 is returned, which is day 2.
        /// </summary>
        public byte GetOpenDay()
        {
            byte openDay = 10;
            for (int i = 0; i < 7; i++)
            {
                if (i < ActivityMode.Instance.Day && !ActivityMode.Instance.Status.Contains((byte)(i + 1)))
                {
                    openDay = (byte)i;
                    break;
                }
            }
            return openDay;
        }

        public byte Day { get; private set; }
        public List<byte> Status { get; private set; }
        public List<PCostReturnGift> ListGiftReturn { get; private set; }
        private float _onlineGiftTime;
        public float OnlineEndTime = 0;
        /// <summary>
        /// The setter turns a remaining duration into an end time on the realtimeSinceStartup
        /// clock. The getter returns what is left, clamped at 0. For example, setting 60 at time
        /// 100 stores 160; reading at 130 gives 30, and reading at 170 gives 0.
        /// </summary>
        public float OnlineGiftTime
        {
            get
            {
                if (OnlineEndTime < Time.realtimeSinceStartup) return 0;
                _onlineGiftTime = OnlineEndTime - Time.realtimeSinceStartup;
                return _onlineGiftTime;
            }
            set
            {
                _onlineGiftTime = value;
                OnlineEndTime = _onlineGiftTime + Time.realtimeSinceStartup;
            }
        }
        public List<byte> OnlineGiftList { get; private set; }
        public byte OnlineGiftType { get; private set; }
        public List<byte> LevelGiftList { get; private set; }
        public byte LevelGiftType { get; private set; }
        public List<uint> ZhanliGiftList { get; private set; }
        public uint ZhanliGiftType { get; private set; }
        public bool ZhanliTips { get; set; }
        public bool LoginTips { get; set; }
        public bool LevelTips { get; set; }
        public bool ReturnTips { get; set; }
        public bool LoginReturnTips { get; set; }
        public bool isTestMode = false;
        public bool isTestModeSee = false;
        public bool isWeiXinSee = false;
        public List<PGoodsSimple> list_hpflReward;//送增值奖励物品
        public PLoginActivityState loginLimitTimeReward;//登录限时物品
        public Dictionary<uint, PLoginActivity> loginActivityList = new Dictionary<uint, PLoginActivity>();
        public uint LoginDay { get; private set; }
        public uint LoginRewardId { get; private set; }

        #region 关注微信有礼
        public Proto.GiftWechatFollowMsg_29_68 AttentionWXmsg = null;
        #endregion

        #region 分享有礼
        /// <summary>
        /// FaceBook按钮领取状态
        /// </summary>
        public ushort InviteNum;
        /// <summary>
        /// FaceBook奖励
        /// </summary>
        public List<PFbInviteGoods> FbInviteRewards;
        /// <summary>
        /// FaceBook可邀请列表
        /// </summary>
        public List<InviteFriend> InvitableFbfriends;
        /// <summary>
        /// Page numbers start at 1. Each page holds 10 friends.
        /// </summary>
        public int FbInviteCurPage = 1;
        public int FbInviteTotalPage
        {
            get
            {
                if (InvitableFbfriends == null)
                    return 0;
                // Rounds up, so 25 friends give 3 pages and an empty list gives 0.
                return Mathf.CeilToInt(InvitableFbfriends.Count / 10f);
            }
        }
        public List<InviteFriend> GetInviteFriends
        {
            get
            {
                // Returns all friends up to the end of the current page, not just that page. With
                // 25 friends, page 2 gives the first 20 and page 3 gives all 25.
                // InvitableFbfriends must already be loaded by FacebookInviteFriends.
                return InvitableFbfriends.GetRange(0, Mathf.Min(FbInviteCurPage * 10, InvitableFbfriends.Count));
            }
        }
		public string TempInviteUsers = string.Empty;
        #endregion

        #region 退游有礼
        public int ReturnLandingGiftDay;
        public int ReturnLandingGiftType;
        public List<PReturnLandingActivity> ReturnLandingList;
        #endregion

        public bool needCheakLoginTips = true;
        /// <summary>
        /// Read once when the instance is created, so gift config must already be loaded by then.
        /// UpdateDayInfo compares claimed days against this count.
        /// </summary>
        public readonly int LoginDays = BaseDataMgr.instance.GetGiftListByID(1000001).Count;

        public bool ZhanRewardIsEnd { get; set; }
        public bool LoginRewardIsEnd { get; set; }
        public bool LevelRewardIsEnd { get; set; }
        public PWeixinGift WeixinGift { get; set; }//微信绑定奖励

        #region 
        /// <summary>
        /// Each request below writes its packet and sends it at once. Nothing here waits for a
        /// reply or changes local state; the matching Update handler does that when the reply comes
        /// in.
        /// </summary>
        public void ApplyReturnLandingInfo()
        {
            MemoryStream stream = Module_29.write_29_59();
            gameNet.send(stream);
        }

        /// <summary>
        /// 登录限时领取(申请活动名称,开始时间，结束时间,奖励)
        /// </summary>
        public void ApplyLoginLimitTimeInfo()
        {
            MemoryStream stream = Module_29.write_29_43();
            gameNet.send(stream);
        }

        //申请天信息
        public void ApplyDayInfo()
        {
            MemoryStream stream = Module_29.write_29_0();
            gameNet.send(stream);
        }

        public void ApplyQQInviteInfo()
        {
            MemoryStream stream = Module_29.write_29_39();
            gameNet.send(stream);
        }
        //申请领取签到
        public void ApplyAward(byte day)
        {
            MemoryStream stream = Module_29.write_29_1(day);
            gameNet.send(stream);
        }
        //申请领取登录限时礼包
        public void GetLoginReward()
        {
            MemoryStream stream = Module_29.write_29_55();
            gameNet.send(stream);
        }

        //申请在线礼包信息
        public void ApplyOnlineGiftInfo()
        {
            MemoryStream stream = Module_29.write_29_5();
            gameNet.send(stream);
        }

        //申请领取在线礼包
        public void ApplyGetOnlineGift(byte type)
        {
            MemoryStream stream = Module_29.write_29_6(type);
            gameNet.send(stream);
        }

        public void QueryTestMode()
        {
            MemoryStream stream = Module_29.write_29_20();
            gameNet.send(stream);
        }
        //申请级别礼包信息
        public void ApplyLevelGiftInfo()
        {
            MemoryStream stream = Module_29.write_29_7();
            gameNet.send(stream);
        }

        //申请领取级别礼包
        public void ApplyGetLevelGift(byte type)
        {
            MemoryStream stream = Module_29.write_29_8(type);
            gameNet.send(stream);
        }

        //申请战力礼包信息
        public void ApplyZhanliGiftInfo()
        {
            MemoryStream stream = Module_29.write_29_41();
            gameNet.send(stream);
        }

        //申请领取战力礼包
        public void ApplyGetZhanliGift(uint type)
        {
            MemoryStream stream = Module_29.write_29_42(type);
            gameNet.send(stream);
        }
        //领取登录限时礼物
        public void ApplyGetLoginLimitTimeGift(uint id, byte day)
        {
            MemoryStream stream = Module_29.write_29_44(id, day);
            gameNet.send(stream);
        }
        /// SDK绑定福利
        public void ApplySDKBindAcountAward(uint id)
        {
            MemoryStream stream = Module_29.write_29_46(id);
            gameNet.send(stream);
        }
        #endregion

        #region 邀请码载入
        public void GetInviteCodeReward(uint id)
        {
            MemoryStream stream = Module_89.write_89_3(id);
            gameNet.send(stream);
        }
        public void SetInviteCode(string inviteCode)
        {
            MemoryStream stream = Module_89.write_89_4(inviteCode);
            gameNet.send(stream);
        }
        #endregion

        #region 消耗返礼
        /** 领取 */
        public void GetGiftReturn(uint id, byte pos)
        {
            MemoryStream stream = Module_29.write_29_57(id, pos);
            gameNet.send(stream);
        }
        #endregion
        //领取退游有礼奖励
        public void ApplyGetReturnLandingGift(uint id,byte day,byte type)
        {
            MemoryStream stream = Module_29.write_29_60(id, day, type);
            gameNet.send(stream);
        }

        #region 关注微信有礼
        public void UpdateAttentionWX(GiftWechatFollowMsg_29_68 msg)
        {
            AttentionWXmsg = msg;
        }
        #endregion

        public void UpdateDayInfo(GiftLoginGiftStatusMsg_29_0 msg)
        {
            Day = msg.day;
            Status = msg.status;
			// For example, Day=5 with three claimed days gives a tip. LoginRewardIsEnd becomes
			// true only once the number of claimed days equals the configured total.
			LoginTips = Status.Count < Day;
            LoginRewardIsEnd = Status.Count == LoginDays;

            DataUpdate(UPDATE_AWARD_INFO);
        }

        #region 退游有礼
        public void UpdateReturnLangingInfo(GiftReturnLandingActivityMsg_29_59 msg)
        {
            ReturnLandingList = msg.list;
            DataUpdate(UPDATE_RETURN_LANDING);
        }
        /// <summary>
        /// Merges per-day status changes into the first return-landing activity only, matching on
        /// day, and ignores any days it does not find. ReturnLandingList must already hold at least
        /// one entry. Only the tip flag is refreshed here; no DataUpdate is raised.
        /// </summary>
        public void UpdateReturnLangingUpdate(GiftReturnLandingActivityUpdateMsg_29_61 msg)
        {
            foreach (PReturnLandingActivityUpdate update in msg.list)
            {
                foreach (PReturnLandingActivityReward landingReward in ReturnLandingList[0].list)
                {
                    if (landingReward.day == update.day)
                    {
                        landingReward.landStatus = update.landStatus;
                        landingReward.payStatus = update.payStatus;
                        break;
                    }
                }
            }
            CheckReturnLandingGiftTips();
        }
        #endregion

        /// <summary>
        /// This overload takes the return-landing reward reply and stores its day and type for
        /// UPDATE_GIFT_RETURN_LANDING listeners.
        /// </summary>
        public void UpdateGetZhanliGift(GiftGetReturnLandingActivityRewardMsg_29_60 msg)
        {
            ReturnLandingGiftDay = msg.day;
            ReturnLandingGiftType = msg.type;
            DataUpdate(UPDATE_GIFT_RETURN_LANDING);
        }

        //签到领取奖励成功
        public void UpdateAward(GiftGetLoginGiftMsg_29_1 msg)
        {
            // Appends to the list that UpdateDayInfo stored, without checking for duplicates.
            // LoginTips and LoginRewardIsEnd are not recomputed here.
            Status.Add(msg.day);
            MessageManager.Show("领取成功", MessageManager.ShowType.NORMAL);
            DataUpdate(UPDATE_GET_AWARD);
        }

        //在线礼包信息
        public void UpdateOnlineGift(GiftOnlineGiftMsg_29_5 msg)
        {
            // The countdown is reset first, and the list and type are stored before
            // CheckOnlineGiftTips, which reads both.
            OnlineGiftTime = msg.remainTime;
            OnlineGiftList = msg.list;
            OnlineGiftType = msg.type;
            CheckOnlineGiftTips();
            DataUpdate(ONLINE_GIFT_INFO);
        }

        //领取在线礼包成功
        public void UpdateGetOnlineGift(GiftGetOnlineGiftMsg_29_6 msg)
        {
            // Appends the claimed gift number, so the tip check that follows no longer counts it.
            OnlineGiftList.Add(msg.type);
            CheckOnlineGiftTips();
            DataUpdate(ONLINE_GIFT_AWAR);
        }

        /// <summary>
        /// 级别礼包信息返回
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateLevelGiftInfo(GiftLevelGiftMsg_29_7 msg)
        {
            // checkLevelTips reads LevelGiftList, so the list must be assigned before the call.
            LevelGiftList = msg.typeList;
            checkLevelTips();
            DataUpdate(LEVEL_GIFT_INFO);
        }

        public void UpdateZhanliGiftInfo(GiftFightpointGiftMsg_29_41 msg)
        {
            ZhanliGiftList = msg.list;
            checkZhanliTips();
            DataUpdate(ZHANLI_GIFT_INFO);
        }

        /// <summary>
        /// Counts level thresholds in the config that the player has reached and compares that with
        /// the number of claimed gifts. For example, thresholds 10,20,30 at level 25 give a total
        /// of 2; with one claim, LevelTips is true. LevelRewardIsEnd is true once every config row
        /// has been claimed.
        /// </summary>
        public void checkLevelTips()
        {
            int total = 0;
            List<SysGiftVo> vos = BaseDataMgr.instance.GetGiftListByID(1000003);
            foreach (SysGiftVo vo in vos)
            {
                if (vo.type <= MeVo.instance.Level)
                {
                    total += 1;
                }
            }
            LevelTips = total > LevelGiftList.Count;
            LevelRewardIsEnd = vos.Count == LevelGiftList.Count;
        }

        /// <summary>
        /// Same rule as checkLevelTips, but against fight power. Unlike checkLevelTips, it returns
        /// early without changing the flags when the list has not arrived yet.
        /// </summary>
        public void checkZhanliTips()
        {
            if (ZhanliGiftList == null)
                return;

            int total = 0;
            List<SysGiftVo> vos = BaseDataMgr.instance.GetGiftListByID(1000005);
            foreach (SysGiftVo vo in vos)
            {
                if ((ulong)vo.type <= MeVo.instance.FightPoint)
                {
                    total += 1;
                }
            }
            ZhanliTips = total > ZhanliGiftList.Count;
            ZhanRewardIsEnd = vos.Count == ZhanliGiftList.Count;
        }

        /// <summary>
        /// 领取礼包类型成功
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateGetLevelGift(GiftGetLevelGiftMsg_29_8 msg)
        {
            // The IndexOf check keeps a repeated reply from adding a duplicate, which would
            // inflate the claimed count that checkLevelTips compares against. Tips are not
            // recomputed here.
            LevelGiftType = msg.type;
            if (LevelGiftList != null && LevelGiftList.IndexOf(LevelGiftType) == -1)
            {
                LevelGiftList.Add(LevelGiftType);
            }
            DataUpdate(LEVEL_GIFT_AWAR);
        }

        public void UpdateGetZhanliGift(GiftGetFightpointGiftMsg_29_42 msg)
        {
            // Same duplicate guard as UpdateGetLevelGift, for fight-power gifts.
            ZhanliGiftType = msg.type;
            if (ZhanliGiftList != null && ZhanliGiftList.IndexOf(ZhanliGiftType) == -1)
            {
                ZhanliGiftList.Add(ZhanliGiftType);
            }
            DataUpdate(ZHANLI_GIFT_AWAR);
        }
        public void UpdateWeixin(GiftWeixinGiftMsg_29_17 msg)
        {
            WeixinGift = msg.info;
        }
		
		#region 邀请码
        public List<PInviteCodeTarget>CodeTargets { get; private set; }
        /// <summary>
        /// Sets state to 2 on the claimed target. CodeTargets must already be set by
        /// UpdateInviteCodeTarget, and an unknown targetId is ignored.
        /// </summary>
        public void UpdateInviteCodeGetReward(uint targetId)
        {
            PInviteCodeTarget target = CodeTargets.Find(o => { return o.targetId == targetId; });
            if (target!=null)
            {
                target.state = 2;
                DataUpdate(UPDATE_INVITATIONCODE);
            }
        }

        public void UpdateInviteCodeTarget(List<PInviteCodeTarget>list)
        {
            CodeTargets = list;
            DataUpdate(UPDATE_CODETARGETS);
        }
        public InviteCodeInfoMsg_89_1 ICode { get; private set; }

        public void UpdateInvitationCode(InviteCodeInfoMsg_89_1 msg)
        {
            ICode = msg;
            DataUpdate(UPDATE_INVITATIONCODE);
        }
		#endregion

        public bool ShowGongGaoTips { get; set; }

        public void ApplyGetGongGao(byte type) 
        {
            MemoryStream stream = Module_29.write_29_40(type);
            gameNet.send(stream);
        }

        public GiftActivityNoticeMsg_29_40 gongGaoMsg = null;
        
        public GiftActivityNoticeMsg_29_40 activityNoticeMode = null;

        /// <summary>
        /// Linear search by the notice's order field. Returns null when no notice message is stored
        /// or nothing matches.
        /// </summary>
        public PActivityNotice GetGongGaoInfo(ushort type)
        {
            if (gongGaoMsg != null)
            {
                for (int i = 0; i < gongGaoMsg.info.Count; i++)
                {
                    if (type == gongGaoMsg.info[i].order)
                    {
                        return gongGaoMsg.info[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 公告图标，初始创建时显示，单个礼包活动结束时改变。共用同一个
        /// </summary>
        public bool isGongGao = false;
        /// <summary>
        /// 公告数量
        /// </summary>
        int activityNum = 0;
        /// <summary>
        /// 获取公告信息
        /// </summary>
        /// <returns></returns>
        public PActivityNotice GetActivityNotice()
        {
            PActivityNotice notice = null;
            if (activityNoticeMode != null)
            {
                if (activityNum < activityNoticeMode.info.Count)
                {
                    notice = activityNoticeMode.info[activityNum];
                }
                else
                {
                    notice = null;
                }
                activityNum++;
            }

            if (activityNoticeMode != null && activityNum < activityNoticeMode.info.Count)
            {
                ShowGongGaoTips = true;
            }
            else
            {
                ShowGongGaoTips = false;
            }

            return notice;
        }

        public void ApplyFbInviteInfo()
        {
            // Nothing is sent unless GameConst.IsBrateZoTw() returns true.
            if (!GameConst.IsBrateZoTw())
                return;

            MemoryStream stream = Module_29.write_29_49();
            gameNet.send(stream);
        }
        public void GetFbInviteReward(ushort id)
        {
            MemoryStream stream = Module_29.write_29_50(id);
            gameNet.send(stream);
        }
        public void SendInviteUsers(List<string> fbUsers)
        {
            MemoryStream stream = Module_29.write_29_48(fbUsers);
            gameNet.send(stream);
        }

		//===================送增值=======================
		
        //申请送增值的时间及物品
        public void SendhpflInfo()
        {
            MemoryStream stream = Module_29.write_29_52();
            gameNet.send(stream);
        }

        //领取送增值的奖励
        public void SendGethpflReward()
        {
            MemoryStream stream = Module_29.write_29_53();
            gameNet.send(stream);
        }

        public void GetHundredGift(uint id) {
            MemoryStream stream = Module_29.write_29_73(id);
            gameNet.send(stream);
        }
        public void GetHundredInfo() {
            MemoryStream stream=Module_29.write_29_72();
            gameNet.send(stream);
        }
        /// <summary>
        /// Resends the invites saved for the current server month, which the key marks by month
        /// number only. Nothing is sent when the stored string is empty or holds only separators.
        /// </summary>
        public void CheckAndSendInviteUsers()
        {
            DateTime date = TimeUtil.GetServerDateTime();
            string user_list = LocalVarManager.GetString("facebook_invite_user_list_" + date.Month, string.Empty);
            string[] splite_user_list = user_list.Split(new string[] { "#@$" }, StringSplitOptions.RemoveEmptyEntries);
            if (splite_user_list.Length > 0)
            {
                List<string> list = new List<string>(splite_user_list);
                SendInviteUsers(list);
                Debug.LogWarning("CheckAndSendInviteUsers:" + user_list);
            }
        }

        /// <summary>
        /// Removes the given names from the current month's pending invite list and saves it again.
        /// If every entry is removed, or nothing was stored, an empty string is written.
        /// </summary>
        public void RemoveInviteUsers(List<string> remove_users)
        {
            DateTime date = TimeUtil.GetServerDateTime();
            string user_list = LocalVarManager.GetString("facebook_invite_user_list_" + date.Month, string.Empty);
            string[] splite_user_list = user_list.Split(new string[] { "#@$" }, StringSplitOptions.RemoveEmptyEntries);
            string new_user_list = string.Empty;
            if (splite_user_list.Length > 0)
            {
                List<string> list = new List<string>(splite_user_list);
                for (int i = 0; i < remove_users.Count; i++)
                {
                    list.Remove(remove_users[i]);
                }
                if (list.Count > 0)
                {
                    new_user_list = string.Join("#@$",list.ToArray());
                }
            }
            Debug.LogWarning("RemoveInviteUsers:" + user_list +","+new_user_list);
            LocalVarManager.SetString("facebook_invite_user_list_" + date.Month, new_user_list);
        }

        public void ClearInviteUsers()
        {
            DateTime date = TimeUtil.GetServerDateTime();
            LocalVarManager.SetString("facebook_invite_user_list_" + date.Month, string.Empty);
        }

		/// <summary>
		/// Merges the names in TempInviteUsers into both the pending list and the has-invited list,
		/// skipping duplicates. It also drops each one from InvitableFbfriends by matching on name,
		/// saves both lists, sends the whole pending list and closes the friend view.
		/// InvitableFbfriends must already be loaded.
		/// </summary>
		public void AddInviteUsers(){
			DateTime date = TimeUtil.GetServerDateTime();
			string user_list = LocalVarManager.GetString("facebook_invite_user_list_" + date.Month, string.Empty);
			string has_invite_user_list = LocalVarManager.GetString("facebook_has_invite_user_list_" + date.Month, string.Empty);
			string[] temp_list = ActivityMode.Instance.TempInviteUsers.Split(new string[] { "#@$" }, StringSplitOptions.RemoveEmptyEntries);
			string[] splite_user_list = user_list.Split(new string[] { "#@$" }, StringSplitOptions.RemoveEmptyEntries);
			string[] splite_has_user_list = has_invite_user_list.Split(new string[] { "#@$" }, StringSplitOptions.RemoveEmptyEntries);
			List<string> list = new List<string>(splite_user_list);
			List<string> has_list = new List<string>(splite_has_user_list);
			for (int i = 0; i < temp_list.Length; i++) {
				if(!list.Contains(temp_list[i]))
					list.Add(temp_list[i]);
				if(!has_list.Contains(temp_list[i]))
					has_list.Add(temp_list[i]);
				for (int j = 0; j < InvitableFbfriends.Count; j++) {
					if(InvitableFbfriends[j].name == temp_list[i])
					{
						InvitableFbfriends.RemoveAt(j);
						break;
					}
				}
			}

			string new_user_list = string.Join("#@$",list.ToArray());
			LocalVarManager.SetString("facebook_invite_user_list_" + date.Month, new_user_list);
			Debug.LogWarning ("AddInviteUsers:" + user_list + "," + new_user_list);
			string has_new_user_list = string.Join("#@$", has_list.ToArray());
			LocalVarManager.SetString("facebook_has_invite_user_list_" + date.Month, has_new_user_list);
			SendInviteUsers (list);
			FbFriendListView.Instance.CloseView ();
		}
		
        
        public void FacebookInviteFriends()
        {
            // Reads a JSON array of friends with id and name fields from the persistent data path.
            string text = File.ReadAllText(AppStart.PersistentDataPath + "/fb_invitable_friend_list.txt");

            DateTime date = TimeUtil.GetServerDateTime();
            string has_invite_user_list = LocalVarManager.GetString("facebook_has_invite_user_list_" + date.Month, string.Empty);
            string[] splite_has_user_list = has_invite_user_list.Split(new string[] { "#@$" }, StringSplitOptions.RemoveEmptyEntries);
            List<string> has_list = new List<string>(splite_has_user_list);

            JsonData data = JsonMapper.ToObject(text);
            // Friends whose id is already in this month's has-invited list are left out. When the
            // data is not an array, the old list stays and nothing is shown.
            if (data != null && data.IsArray)
            {
                InvitableFbfriends = new List<InviteFriend>();
                for (int i = 0; i < data.Count; i++)
                {
                    string id = data[i]["id"].ToString();
                    if (!has_list.Contains(id))
                    {
                        InviteFriend friend = new InviteFriend();
                        friend.userid = id;
                        friend.name = data[i]["name"].ToString();
                        InvitableFbfriends.Add(friend);
                    }
                }
                if (InvitableFbfriends.Count > 0)
                {
                    FbFriendListView.Instance.OpenView();
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("ActivityMode_100"), MessageManager.ShowType.NORMAL);
                }
            }
        }

        public void UpdateFbInviteInfo(GiftFbInviteGoodsInfoMsg_29_49 msg)
        {
            InviteNum = msg.hasInviteCount;
            FbInviteRewards = msg.inviteGoodsList;
            DataUpdate(UPDATE_FACEBOOK_INVITE);
        }

        public void UpdateGetFbInviteReward(ushort id)
        {
            // State 0 marks the reward as claimed. Only the first match is changed, and
            // FbInviteRewards must already be set by UpdateFbInviteInfo.
            for (int i = 0; i < FbInviteRewards.Count; i++)
            {
                if (FbInviteRewards[i].id == id)
                {
                    FbInviteRewards[i].state = 0;
                    break;
                }
            }
            DataUpdate(UPDATE_FACEBOOK_INVITE_AWARD);
        }


       public BindAcountAwardType BindAccountRewardState;
        internal void UpdateSDKBindRewardState(byte state)
        {
            // The raw byte is cast to the enum without a range check, so values outside it are
            // kept as they are.
            BindAccountRewardState = (BindAcountAwardType)state;

            DataUpdate(BIND_AWARDS);
        }

        /// <summary>
        /// Checks the first OnlineGiftType config rows and looks for gift number i+1 missing from
        /// OnlineGiftList. For example, with type 3 and list [1,3], gift 2 at i=1 is missing, so
        /// the tip is shown.
        /// </summary>
        public void CheckOnlineGiftTips()
        {
            ShowOnlineGiftTips = false;
            List<SysGiftVo> vos = BaseDataMgr.instance.GetGiftListByID(1000004);
            for (int i = 0; i < vos.Count; i++)
            {
                if (i < OnlineGiftType)
                {
                    if (OnlineGiftList.IndexOf((byte)(i + 1)) == -1)
                    {
                        ShowOnlineGiftTips = true;
                        break;
                    }
                }
            }
        }
        public bool ShowOnlineGiftTips = false;

        #region 消耗返礼
        internal void UpdateGiftReturn(List<PCostReturnGift> list)
        {
            ListGiftReturn = list;
            // An empty list turns off the shared static tip. A later non-empty list does not turn
            // it back on.
            if (list.Count == 0)
            {
                IsShowGiftReturnTips = false;
            }
            DataUpdate(UPDATE_GIFT_RETURN);
        }

        /// <summary>
        /// Each update is matched by gift id and then by goods pos. Unmatched entries are skipped,
        /// and a single refresh is raised after the whole batch. Nothing happens before
        /// UpdateGiftReturn has stored a list.
        /// </summary>
        internal void UpdateGiftReturnData(List<PCostReturnUpdate> list)
        {
            if (ListGiftReturn == null) return;
            foreach (var item in list)
            {
                PCostReturnGift gift = ListGiftReturn.Find(o => item.id == o.id);
                if (gift == null) continue;
                PCostReturnGoods goods = gift.list.Find(o => o.pos == item.pos);
                if (goods == null) continue;
                goods.rewardNum = item.rewardNum;
            }
            DataUpdate(UPDATE_GIFT_RETURN);
        }
        #endregion

        /// <summary>
        /// Stores its result in ReturnTips and returns it. It is true as soon as any record in any
        /// activity has payStatus or landStatus equal to 1.
        /// </summary>
        public bool CheckReturnLandingGiftTips()
        {
          
            if (ReturnLandingList != null)
            {
                foreach (var preturn in ReturnLandingList)
                {
                    foreach (var record in preturn.list)
                    {
                        if (record.payStatus == 1 || record.landStatus == 1)
                        {
                            ReturnTips=true;
                            return true;
                        }
                    }
                }
            }
            ReturnTips = false;
            return false;
        }

        internal void UpdateLoginDay(uint day)
        {
            LoginDay = day;
        }

        List<SysLoginGiftVo> datas;
        internal void UpdateLoginRewardId(uint lastRewardId)
        {
            // The config list is loaded on the first call and reused after that.
            datas = datas ?? BaseDataMgr.instance.GetDataListByType<SysLoginGiftVo>();
            
            uint next = 0;
            // 0 means nothing has been claimed yet, so the first config row is next. Otherwise the
            // row after the matching id is used. For ids 101,102,103, a last id of 102 gives 103,
            // while 103 or an unknown id leaves next at 0.
            if (lastRewardId == 0) next = datas[0].id;
            else
            {
                for (int i = 0; i < datas.Count; i++)
                {
                    SysLoginGiftVo vo = datas[i];
                    if (vo.id == lastRewardId && i != datas.Count-1)
                    {
                        vo = datas[i + 1];
                        next = vo.id;
                    }
                }
            }
            LoginRewardId = next;

            DataUpdate(UPDATE_LOGIN_REWARD_ID);
        }

        /// <summary>
        /// Looks up the row for LoginRewardId and compares its id with the number of login days.
        /// For example, LoginDay 3 and id 2 give true. False when no row is found.
        /// </summary>
        internal bool CanGetLoginReward()
        {
            bool flag = false;
            SysLoginGiftVo vo = BaseDataMgr.instance.GetDataById<SysLoginGiftVo>(LoginRewardId);
            if (vo != null)
            {
                flag = vo.id <= LoginDay;
            }

            return flag;
        }
    }
}
