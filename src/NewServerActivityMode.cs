/*
 * Keeps the client-side state and red-dot flags for several new-server activities. Each Update
 * method either replaces the cached server message for one activity or patches it in place. It
 * then recomputes that activity's flag in tipsDic and raises a DataUpdate code so views can
 * refresh. Every flag change passes through SetHHHDState, which reassigns ShowTips from all flags
 * except the boss one. CD turns cached expiry times into remaining seconds, and the Get methods
 * answer view queries from the same caches, returning null, 0 or fixed defaults until data has
 * arrived.
 */
using com.game.module.test;
using System.Collections.Generic;
using Proto;
using com.game.module.SystemData;
using System;
using com.game.manager;
using com.game.data;
using XLua;

[Hotfix]
public class NewServerActivityMode : BaseMode<NewServerActivityMode> {
    /// <summary>
    /// New-server limited gift types that views name (the type of a gift row; the mount level
    /// gift, type 5, is passed as a plain number).
    /// </summary>
    public enum NewServerActivityGiftType : byte
    {
        NewServerActivityGiftTypeWingLvlGift = 6,
    }

    public NewServerActivityMode()
    {
	}

	/// <summary>
	/// Resets the boss, wedding, blood and pay caches, the red-dot flags and the click state. The
	/// roulette cache, the gift cache and allTypeNum are not reset here, so their values carry
	/// over.
	/// </summary>
	public override void Clear ()
	{
		NewServerGiftClickState = false;
		bossCacheData = null;
		weddingCacheData = null;
		bloodCacheData = null;
		tipsDic.Clear ();
		payAwardCacheData.Clear ();
		base.Clear ();
	}

	/// <summary>
	/// allTypeNum is the number of gift config rows listed under giftKey; ShowTips compares the
	/// count of bought gift types against it.
	/// </summary>
	protected override void InitMode ()
	{
		base.InitMode ();
		List<SysGiftVo> list = BaseDataMgr.instance.GetGiftListByID(giftKey);
		allTypeNum = list.Count;
	}

	/// <summary>
	/// 获取活动开启时间
	/// </summary>
	public int CD(uint pId)
	{
		// Each case returns the seconds left until the cached expiry, clamped at 0; an id not
		// listed here, or a case with no cached data, also returns 0. Example: expire 1000 with
		// server time 940 gives 60, while server time 1010 gives -10, which becomes 0.
		switch(pId)
		{
		//漠北邪尊
		case 485:
            // The boss case checks for a positive activity id rather than a positive expire, so a
            // cached message with actId 0 counts as ended.
            if (bossCacheData != null && bossCacheData.actId > 0)
            {
                int timeDiff = (int)(bossCacheData.expire - ServerTime.Instance.Timestamp);
                return timeDiff > 0 ? timeDiff : 0;
            }
            return 0;

        //比翼双飞
        case 487:
            if (weddingCacheData != null && weddingCacheData.expire > 0)
            {
                int timeDiff = (int)(weddingCacheData.expire - ServerTime.Instance.Timestamp);
                return timeDiff > 0 ? timeDiff : 0;
            }
            return 0;

        //热血江湖
        case 488:
            if (bloodCacheData != null && bloodCacheData.expire > 0)
            {
                int timeDiff = (int)(bloodCacheData.expire - ServerTime.Instance.Timestamp);
                return timeDiff > 0 ? timeDiff : 0;
            }
            return 0;

        //消费领取
        case 486:
			// Uses only the first cached pay entry. Outside the startTime..endTime window it
			// returns 0, and that includes before the start, so an activity that has not begun
			// reads the same as one that has ended.
			PCustomDataType.PPayActivityInfo payIinfo = GetPayGiftInfo();
			long timestamp = ServerTime.Instance.Timestamp;
			if (payIinfo != null) {
				if(payIinfo.startTime > timestamp || payIinfo.endTime < timestamp)
				{
					return 0;
				}
				int timeDiff = (int)(payIinfo.endTime - timestamp);
				return timeDiff > 0 ? timeDiff : 0;
			}
			return 0;

        //转盘活动
        case 489:
            if (turnTableCacheData != null && turnTableCacheData.expire > 0)
            {
                int timeDiff = (int)(turnTableCacheData.expire - ServerTime.Instance.Timestamp);
                return timeDiff > 0 ? timeDiff : 0;
            }
            return 0;

        case 501:
            if (giftCacheData != null && giftCacheData.expire > 0)
            {
                int timeDiff = (int)(giftCacheData.expire - ServerTime.Instance.Timestamp);
                return timeDiff > 0 ? timeDiff : 0;
            }
            return 0;
        }

		return 0;
	}

	/// <summary>
	/// 玩法是否开启
	/// </summary>
	/// <param name="pId">Identifier.</param>
	public bool IsOutTime(uint pId){
		// A CD of 0 covers both an ended activity and one whose info never arrived, so both report
		// true.
		return CD(pId) <= 0;
	}

	/// <value><c>true</c> if is out time; otherwise, <c>false</c>.</value>
	public bool IsOutTime(){
		// Boss (485) and gift (501) are not included; this is true only when all four listed
		// activities have no time left, and evaluation stops at the first one still running.
		return IsOutTime (487) && IsOutTime (488) && IsOutTime (486) && IsOutTime (489);
	}

	/// <summary>
	/// Red-dot flags keyed by the same activity ids that CD uses; an entry is created the first
	/// time SetHHHDState sets it and is removed only by Clear.
	/// </summary>
	Dictionary<uint, bool> tipsDic = new Dictionary<uint, bool> ();
	/// <summary>
	/// 红点
	/// </summary>
	/// <returns><c>true</c> if this instance show tip; otherwise, <c>false</c>.</returns>
	/// <param name="pId">P identifier.</param>
	public bool ShowTip(uint pId){
		bool showTip = false;
		// An id that was never set keeps the default false, so it shows no dot.
		tipsDic.TryGetValue (pId, out showTip);

		return showTip;
	}

	void SetHHHDState(uint id, bool state){
		if(tipsDic.ContainsKey(id))
		{
			tipsDic[id] = state;
		}
		else
		{
			tipsDic.Add(id, state);
		}
		CalcuteAllHHHD ();
	}

	void CalcuteAllHHHD(){
		bool state = false;
		foreach(KeyValuePair<uint, bool> kv in tipsDic)
		{
			// The boss flag stays readable through ShowTip(485) but is skipped here, so a
			// claimable boss reward does not set the combined flag.
			if(kv.Key != 485 && kv.Value)
			{
				state = true;
				break;
			}
		}

		ShowTips = state;
	}

	#region boss活动

	GiftActBossInfoMsg_29_127 bossCacheData;

	public const int UPDATE_BOSS = 16;
	public const int UPDATE_BOSS_AWARD_GET = 9;
	/// <summary>
	/// The whole message replaces the cache, and the dot is recomputed before the event, so views
	/// that read ShowTip(485) during the refresh see the new state.
	/// </summary>
	public void UpdateMsg_29_127(GiftActBossInfoMsg_29_127 msg){
		bossCacheData = msg;
		CalculteBossHHHD ();

		DataUpdate (UPDATE_BOSS);
	}

	/// <summary>
	/// Applies a successful claim locally: the matching reward goes to state 2 and no longer counts
	/// as claimable. An id not found leaves the data unchanged but still re-runs the dot and the
	/// event; with no cache the call does nothing.
	/// </summary>
	public void UpdateMsg_29_128(uint id){
		if (bossCacheData != null) {
			PCustomDataType.PActBossReward reward = GetBossKV (id);
			if (reward != null) {
				reward.state = 2;
			}

			CalculteBossHHHD ();

			DataUpdate (UPDATE_BOSS_AWARD_GET);
		}
	}

	public uint GetBossActId(){
		return bossCacheData != null ? bossCacheData.actId : 0;
	}

	/// <summary>
	/// The dot is on when any reward of any boss has state 1; the return after the first hit skips
	/// the false assignment below.
	/// </summary>
	void CalculteBossHHHD(){
		if (bossCacheData != null) {
			foreach (PCustomDataType.PActBoss boss in bossCacheData.list) {
				foreach (PCustomDataType.PActBossReward item in boss.rewardInfo) {
					if (item.state == 1) {
						SetHHHDState (485, true);
						return;
					}
				}
			}

			SetHHHDState (485, false);
		} else {
			SetHHHDState (485, false);
		}
	}

	/// <summary>
	/// 获取boss信息
	/// </summary>
	/// <returns>The boss info.</returns>
	public List<PCustomDataType.PActBoss> GetBossInfo(){
		return bossCacheData != null ? bossCacheData.list : null;
	}

	public PCustomDataType.PActBoss GetBossInfo(ulong bossId){
		List<PCustomDataType.PActBoss> list = GetBossInfo ();
		if (list != null) {
			return list.Find (x => x.bossId == bossId);
		}
		return null;
	}

	/// <summary>
	/// 某boss是否有奖励可领取
	/// </summary>
	/// <returns><c>true</c>, if can get was boss awarded, <c>false</c> otherwise.</returns>
	/// <param name="bossId">Boss identifier.</param>
	public bool BossAwardCanGet(ulong bossId){
		PCustomDataType.PActBoss bossInfo = GetBossInfo (bossId);
		if (bossInfo != null) {
			foreach (PCustomDataType.PActBossReward reward in bossInfo.rewardInfo) {
				if (reward.state == 1) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 获取可领取奖励的boss数据
	/// </summary>
	/// <returns>The boss info can get.</returns>
	public PCustomDataType.PActBoss GetBossInfo_CanGet(){
		List<PCustomDataType.PActBoss> list = GetBossInfo ();
		if (list != null) {
			foreach (PCustomDataType.PActBoss boss in list) {
				foreach (PCustomDataType.PActBossReward item in boss.rewardInfo) {
					if (item.state == 1) {
						return boss;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// The reward id is looked up across every boss, and the first match in list order is returned.
	/// </summary>
	public PCustomDataType.PActBossReward GetBossKV(uint id){
		if (bossCacheData == null)
			return null;

		foreach (PCustomDataType.PActBoss boss in bossCacheData.list) {
			foreach (PCustomDataType.PActBossReward kv in boss.rewardInfo) {
				if (kv.id == id) {
					return kv;
				}
			}
		}
		return null;
	}

	#endregion

	#region 结婚抢红包活动

	GiftActMarryInfoMsg_29_129 weddingCacheData;

	public const int UPDATE_WEDDING = 17;
	public void UpdateMsg_29_129(GiftActMarryInfoMsg_29_129 msg){
		weddingCacheData = msg;
		CalculteWeddingHHHD ();
		DataUpdate (UPDATE_WEDDING);
	}

	/// <summary>
	/// Sets the single wedding reward to state 2, which turns its dot off through
	/// CalculteWeddingHHHD.
	/// </summary>
	public void UpdateMsg_29_130(){
		if (weddingCacheData != null) {
			weddingCacheData.state = 2;
			CalculteWeddingHHHD ();

			DataUpdate (UPDATE_WEDDING);
		}
	}

	void CalculteWeddingHHHD(){
		if (weddingCacheData != null) {
			SetHHHDState (487, weddingCacheData.state == 1);
		} else {
			SetHHHDState (487, false);
		}
	}

	/// <summary>
	/// 获取婚姻排行
	/// </summary>
	/// <returns>The marry rank list.</returns>
	public List<PCustomDataType.PActMarryRank> GetMarryRankList(){
		return weddingCacheData != null ? weddingCacheData.list : null;
	}
	/// <summary>
	/// 获取婚姻礼包是否领取
	/// </summary>
	/// <returns>The marry award state.</returns>
	public int GetMarryAwardState(){
		return weddingCacheData != null ? weddingCacheData.state : 0;
	}

	public PCustomDataType.PGoodsSimple GetMarryAward(){
		// Only the first reward item is exposed; a null or empty reward list gives null.
		if (weddingCacheData != null && weddingCacheData.reward != null && weddingCacheData.reward.Count > 0) {
			return weddingCacheData.reward [0];
		}

		return null;
	}
	#endregion

	#region 热血江湖

	GiftActBloodInfoMsg_29_131 bloodCacheData;

	public const int UPDATE_BLOOD = 18;
	public void UpdateMsg_29_131(GiftActBloodInfoMsg_29_131 msg){
		bloodCacheData = msg;
		CalculteBloodHHHD (); 
		DataUpdate (UPDATE_BLOOD);
	}

	private static Predicate<PCustomDataType.PActBlood> bls;
	/// <summary>
	/// Unlike the boss and wedding handlers, this recomputes the dot and raises the event even when
	/// nothing is cached or no entry matches actId.
	/// </summary>
	public void UpdateMsg_29_132(uint actId){
		
		if (bloodCacheData != null && bloodCacheData.list != null) {
			var re = bloodCacheData.list.Find (x => x.id == actId);
			if (re != null) {
				re.state = 2;
			}
		}

		CalculteBloodHHHD (); 

		DataUpdate (UPDATE_BLOOD);
	}

	void CalculteBloodHHHD(){
		if (bloodCacheData != null && bloodCacheData.list != null) {
			// The dot is on while any entry still has state 1.
			PCustomDataType.PActBlood result = bloodCacheData.list.Find (x => x.state == 1);
			SetHHHDState (488, result != null);
		} else {
			SetHHHDState (488, false);
		}
	}
	/// <summary>
	/// 获取热血江湖信息
	/// </summary>
	/// <returns>The blood list.</returns>
	public List<PCustomDataType.PActBlood> GetBloodList(){
		return bloodCacheData != null ? bloodCacheData.list : null;
	}
	#endregion

	#region 充值领取
	/// <summary>
	/// Holds only entries with showType 2, in arrival order; GetPayGiftInfo, CD and the pay dot
	/// read just the first entry.
	/// </summary>
	List<PCustomDataType.PPayActivityInfo> payAwardCacheData = new List<PCustomDataType.PPayActivityInfo>();
	public const int UPDATE_PAYAWARD = 19;
	/// <summary>
	/// A full refresh: the cache is cleared and then refilled, so entries missing from this push
	/// are gone afterwards.
	/// </summary>
	public void UpdateMsg_29_14(GiftPayActivityInfoMsg_29_14 msg){
		payAwardCacheData.Clear ();
		if (msg != null && msg.info != null) {
			foreach (PCustomDataType.PPayActivityInfo item in msg.info) {
				if (item.showType == 2) {
					payAwardCacheData.Add (item);
				}
			}
		}

		CalcutePayHHHD ();
		DataUpdate (UPDATE_PAYAWARD);
	}

	/// <summary>
	/// Patches value and each tier's state and times in place; activities or tiers not already
	/// cached are ignored. With a list present the event fires even if nothing matched, but a null
	/// msg or list raises nothing.
	/// </summary>
	public void UpdateMsg_29_15(GiftUpdatePayActivityInfoMsg_29_15 msg){
		if (msg != null && msg.info != null) {
			for (int i = 0; i < msg.info.Count; i++) {
				PCustomDataType.PPayActivityInfo cacheInfo = payAwardCacheData.Find (x => x.id == msg.info [i].id);
				if (cacheInfo != null) {
					cacheInfo.value = msg.info [i].value;
					if (msg.info [i].state != null && cacheInfo.data != null) {
						for (int j = 0; j < msg.info [i].state.Count; j++) {
							PCustomDataType.PPayData item = cacheInfo.data.Find (x => x.index == msg.info [i].state [j].index);
							if (item != null) {
								item.state = msg.info [i].state [j].state;
								item.times = msg.info [i].state [j].times;
							}
						}
					}
				}
			}

			CalcutePayHHHD ();
			DataUpdate (UPDATE_PAYAWARD);
		}
	}

	/// <summary>
	/// Marks tier index of activity id as claimed; if the activity or its tier data is not cached,
	/// neither the dot nor the event is touched.
	/// </summary>
	public void UpdateMsg_29_16(uint id, byte index){
		PCustomDataType.PPayActivityInfo info = payAwardCacheData.Find (x => x.id == id);
		if (info != null && info.data != null) {
			PCustomDataType.PPayData item = info.data.Find (x => x.index == index);
			if (item != null) {
				item.state = 2;
			}

			CalcutePayHHHD ();
			DataUpdate (UPDATE_PAYAWARD);
		}
	}

	/// <summary>
	/// The flag is cleared first and then set on the first tier with state 1, and only the first
	/// cached activity is checked. Example: tiers with states 2, 1, 0 turn the dot on at the second
	/// tier.
	/// </summary>
	void CalcutePayHHHD(){
		if (payAwardCacheData.Count > 0) {
			var item = GetPayGiftInfo ();
			SetHHHDState (486, false);
			if (item != null && item.data != null) {
				for (int i = 0; i < item.data.Count; i++) {
					if (item.data [i].state == 1) {
						SetHHHDState (486, true);
						return;
					}
				}
			}
		} else {
			SetHHHDState (486, false);
		}
	}

	public PCustomDataType.PPayActivityInfo GetPayGiftInfo(){
		return payAwardCacheData.Count > 0 ? payAwardCacheData [0] : null;
	}

	#endregion

	#region 定时活动：转盘活动
	GiftActRouletteInfoMsg_29_137 turnTableCacheData;

	public const int UPDATE_TURNTABLE = 20;

	/// <summary>
	/// The roulette has no red-dot entry; an info message only replaces the cache and raises its
	/// update code.
	/// </summary>
	public void UpdateMsg_29_137(GiftActRouletteInfoMsg_29_137 msg){
		turnTableCacheData = msg;

		DataUpdate (UPDATE_TURNTABLE);
	}

	public const int UPDATE_TURNTABLE_LUCKY = 321;
	/// <summary>
	/// A spin changes only lucky; the reward list and maxLucky keep the values from the last info
	/// message, and nothing happens without cached info.
	/// </summary>
	public void UpdateMsg_29_138(ushort lucky){
		if (turnTableCacheData != null) {
			turnTableCacheData.lucky = lucky;
			DataUpdate (UPDATE_TURNTABLE_LUCKY);
		}
	}

	public List<PCustomDataType.PGoodsSimple> GetTurntableAwardList(){
		return turnTableCacheData != null ? turnTableCacheData.reward : null;
	}

	public int GetTurntableLucky(){
		return turnTableCacheData != null ? turnTableCacheData.lucky : 0;
	}

	/// <summary>
	/// Without cached data the lucky bar reads 0 out of this fallback of 200.
	/// </summary>
	public int GetTurnableMaxLucky(){
		return turnTableCacheData != null ? turnTableCacheData.maxLucky : 200;
	}

	public const uint turntableBuyPriceKey_once = 4808;
	/// <summary>
	/// Uses the first diamond price of the price row; if the row is missing the price is 0.
	/// </summary>
	public uint GetTurntableOncePrice(){
		SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo> (turntableBuyPriceKey_once);

		return vo != null ? vo.diam [0] : 0;
	}

	public const uint turntableBuyPriceKey_morce = 4809;
	public uint GetTurntableMorcePrice(){
		SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo> (turntableBuyPriceKey_morce);

		return vo != null ? vo.diam [0] : 0;
	}

	public const uint turntableBuyTimesKey_once = 1022;
	/// <summary>
	/// The spin count comes from num[0][0] of the misc row; the single and multi versions fall back
	/// to 1 and 5 when their rows are missing.
	/// </summary>
	public int GetTurntableOnceNum(){
		SysMiscClient vo = BaseDataMgr.instance.GetDataById<SysMiscClient> (turntableBuyTimesKey_once);

		return (int)(vo != null ? vo.num [0] [0] : 1);
	}

	public const uint turntableBuyTimesKey_morce = 1023;
	public int GetTurntableMoreNum(){
		SysMiscClient vo = BaseDataMgr.instance.GetDataById<SysMiscClient> (turntableBuyTimesKey_morce);

		return (int)(vo != null ? vo.num [0] [0] : 5);
	}

    #endregion

    #region 新服礼包
    public const uint giftKey = 2000000;
    private int allTypeNum;
    GiftNewServGiftInfoMsg_29_139 giftCacheData;
    public const int UPDATE_GIFT = 322;


    internal void UpdateMsg_29_139(GiftNewServGiftInfoMsg_29_139 msg)
    {
        giftCacheData = msg;
        DataUpdate(UPDATE_GIFT);
    }
    /// <summary>
    /// Adds type to the bought list at most once, creating the list if the info message had none;
    /// the event is raised even when no gift info is cached.
    /// </summary>
    public void UpdateMsg_29_140(byte type)
    {
        if (giftCacheData != null)
        {
            if(giftCacheData.typeList == null)
            {
                giftCacheData.typeList = new List<byte>();
            }
            if (!giftCacheData.typeList.Contains(type))
            {
                giftCacheData.typeList.Add(type);
            }
        }
        DataUpdate(UPDATE_GIFT);
    }

    /// <summary>
    /// Depends only on whether time remains for 501 (CD above 0), not on which gifts have been
    /// bought.
    /// </summary>
    public bool ShowGiftTip
    {
        get
        {
            return !IsOutTime(501);
        }
    }
    public bool NewServerGiftClickState;

    public List<byte> HasBuyedGiftTypeList()
    {
        return giftCacheData != null ? giftCacheData.typeList : null;
    }
    /// <summary>
    /// Returns false when no gift info or bought list exists.
    /// </summary>
    public bool IsBuyedWithGiftType(byte type)
    {
        if (giftCacheData == null || giftCacheData.typeList == null) return false;
        return giftCacheData.typeList.Contains(type);
    }

    /// <summary>
    /// On while fewer gift types have been bought than allTypeNum, and off without gift info.
    /// Example: with 5 configured types, 3 bought keeps it on and 5 bought turns it off.
    /// </summary>
    public override bool ShowTips
    {
        get
        {
            return giftCacheData !=null?
                    giftCacheData.typeList.Count < allTypeNum :
                    false;
        }
    }
    #endregion
}
