/*
 * Caches the client-side state of a group of festival activities: pay and consume gifts, a black
 * market, a monster dungeon, a login gift, a robber task and two purchase offers. The Get_/Update_
 * handlers store or patch the incoming protocol data. They then recompute that activity's red-dot
 * flag through SetHHHDState, which also refreshes the combined ShowTips flag. Finally they pass a
 * matching update code to DataUpdate. Query methods combine the cached data, config rows from
 * BaseDataMgr and ServerTime to answer questions about open windows, remaining times, buy counts
 * and rewards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using com.game.module.SystemData;
using Com.Game.Module.BOSS;
using Com.Game.Module.Guild.GuildBoss;
using com.game.manager;
using XLua;
namespace Com.Game.Module.Activity
{
	/// <summary>
	/// Marked for XLua hotfixing. A single instance is reached through BaseMode's Instance, and the
	/// Lua side can read HHHD_List.
	/// </summary>
	[Hotfix(HotfixFlag.Stateless)]
	public class NewYearActivityMode : BaseMode<NewYearActivityMode>
	{
		public uint blackMarketRefreshGoodsId = 100010;
		/// <summary>
		/// Update codes handed to DataUpdate. Each handler sends the code for the data it changed,
		/// so a view can refresh only the affected panel. All codes declared here are distinct from
		/// one another.
		/// </summary>
		public const int UPDATE_Pay_Gift_Info = 256;
		public const int UPDATA_Consume_Gift_Info = 272;
		public const int UPDATE_Monster_Info = 288;
		public const int UPDATE_Monster_Hurt = 289;
		public const int UPDATE_Monster_Event = 290;
		public const int UPDATE_Monster_SelectRest = 291;
		public const int UPDATE_BLACKMARKET = 304;
		public const int UPDATE_LOGINGIFT_INFO = 11;
		public const int UPDATE_LOGINGIFT_GETREWARD_INFO = 12;
		public const int UPDATE_ROBBER_INFO = 13;
		/// <summary>
		/// 刷新uI的所有信息
		/// </summary>
		public const int UPDATE_THALYERLIGHT_INFO = 15;

		/// <summary>
		/// 刷新购买界面的信息
		/// </summary>
		public const int UPDATE_THALYERLIGHT_BUY_INFO = 16;
        /// <summary>
        /// Sent by Get_29_116 and ChangeThayerGiftRedPointState after the gift list or its red dot
        /// changes.
        /// </summary>
        public const int UPDATE_THALYERGIFT_INFO = 17;
        /// <summary>
        /// Sent by Update_29_117 after the gift list is replaced following a purchase.
        /// </summary>
        public const int UPDATE_THALYERGIFT_BUY_INFO = 18;
		/// <summary>
		/// Pay and consume activity entries from the last 29_14 message, keeping only those with
		/// showType 1. Both kinds share this list and are told apart by type. It is null until the
		/// first 29_14 message and again after Clear.
		/// </summary>
		private List<PCustomDataType.PPayActivityInfo> cacheMsg_pay;
        /// <summary>
        /// Red-dot flag per activity, keyed by an HHHD_List id. A missing key reads as false in
        /// ShowTip. Writes go through SetHHHDState so that ShowTips is recomputed with each change.
        /// </summary>
        private Dictionary<uint, bool> tipsDic = new Dictionary<uint, bool>();

        /// <summary>
        /// First entry of the last 154_1 message, or null when that message had no entries.
        /// </summary>
        public PCustomDataType.PGiftDungeonInfo cacheMsg_monster;
        private int[][] monsterOpenTime;
        private long[][] monsterOpenTimeLong;
        /// <summary>
        /// Last hurt value reported by Update_154_2; Clear resets it to 0.
        /// </summary>
        private ulong monsterHurt;
        /// <summary>
        /// Replaced wholesale by Update_154_3. Clear empties it in place rather than setting it to
        /// null.
        /// </summary>
        public List<ushort> monsterEventList;
        private int monsterActTimerHandler;
        //黑市
        private Proto.GiftBlackMarketMsg_29_114 cacheMsg_blackMarket;
        /// <summary>
        /// While true, CalcuteBlackMarketHHHD cannot turn the black-market dot on, so opening the
        /// market suppresses the dot until the flag is reset.
        /// </summary>
        private bool blackMarketClick = false;

        /// <summary>
        /// Open flag from the 29_109 message. Only the value 1 counts as open, and only together
        /// with a future end time.
        /// </summary>
        private byte loginGiftIsOpen;
        private uint loginGiftEndTime;
        private List<PCustomDataType.PLoginActive> loginInfo = new List<PCustomDataType.PLoginActive>();


        /// <summary>
        /// Robber task fields, all overwritten together by UpdateRobberInfo. A taskId of 0 means no
        /// task, which disables the robber red dot.
        /// </summary>
        public byte robberisOpen;
		public uint taskId;
		public ushort nowCount;
		public ushort maxCount;
		public uint robberNextTime;
		public uint robberEndTime;
		public byte status;

		/// <summary>
		/// ThayerIsOpen must equal 1 for the purchase offer to count as open. ThayerBuyNum is
		/// filled from the message's isClose field, and a value above 0 means a purchase is still
		/// possible.
		/// </summary>
		public byte ThayerIsOpen;
		public byte ThayerBuyNum;
		public uint ThayerEndTime;
		public uint ThayerBuyId;
        public uint ThayerNextId;
        private bool ThayerGiftIsOpen;
        public uint ThayerGiftEndTime;

        /// <summary>
        /// User-controlled gate for the purchase red dot. ChangeThayerRedPointState sets it, and
        /// CheckThayerRedPoint requires it to be true.
        /// </summary>
        public bool ThayerIsShowTips = true;

        /// <summary>
        /// Gift entries from the last 29_116 or 29_117 message. A non-empty list means the gift can
        /// still be bought.
        /// </summary>
        public List<PCustomDataType.PGiftTeilTribute> ThayerGiftList = new List<PCustomDataType.PGiftTeilTribute>();
        /// <summary>
        /// Gate for the gift red dot, set by ChangeThayerGiftRedPointState and read by
        /// CheckThayerGiftRedPoint.
        /// </summary>
        private bool ThayerGiftIsShowTips = true;

        public ulong MonsterHurt
        {
            get
            {
                return this.monsterHurt;
            }
        }

        /// <summary>
        /// Storing true switches the black-market dot off, but only if it was on, and only in that
        /// case is UPDATE_BLACKMARKET sent. Storing false changes no flag here; the dot can return
        /// at the next CalcuteBlackMarketHHHD call.
        /// </summary>
        public void SetBlackMarketClick(bool click)
        {
            this.blackMarketClick = click;
            if(click)
            {
                if(this.ShowTip((uint)HHHD_List.GIFT_BLACKMARKET))
                {
                    this.SetHHHDState((uint)HHHD_List.GIFT_BLACKMARKET, false);
                    this.DataUpdate(NewYearActivityMode.UPDATE_BLACKMARKET);
                }
            }
        }
        
		public override void Clear()
		{
            SetBlackMarketClick(false); //必须先调用否者界面上会因为在关闭界面后再次接收到新的更新做了改变
			// The list is emptied rather than dropped, so any holder of the same reference also
			// sees it empty.
			if(monsterEventList != null)
			{
				monsterEventList.Clear();
			}
            monsterHurt = 0;
            // The dictionary is cleared directly instead of through SetHHHDState, so the combined
            // ShowTips flag has to be reset by hand on the next line.
            this.tipsDic.Clear();
			ShowTips = false;

			cacheMsg_pay = null;
			cacheMsg_monster = null;
			base.Clear();
		}

        /// <summary>
        /// 小红点的展示状态
        /// </summary>
        /// <param name="pId">活动id</param>
        /// <returns></returns>
		public bool ShowTip(uint pId)
		{
            // TryGetValue leaves show false when the id has never been set, so unknown activities
            // report no red dot.
            bool show = false;
            this.tipsDic.TryGetValue(pId, out show);
            return show;
		}
        /// <summary>
        /// 活动是否已经过去
        /// </summary>
        /// <param name="pId">活动id</param>
        /// <returns></returns>
		public bool IsOutTime(uint pId)
		{
			// Pay and consume use a half-open window: with startTime 100 and endTime 200, a time
			// of 199 is open and 200 is out. The black market is out once its end time is at or
			// before now, and with no cached message its end time is 0, so it is out. The monster
			// counts as out only when its end time is strictly earlier than now. Any id not listed
			// falls through and returns true.
			switch(pId)
			{
                case (uint)HHHD_List.GIFT_PAY:
                    {
                        var info = this.GetPayGiftInfo();
                        var time = ServerTime.Instance.Timestamp;
                        return info != null ? !(time >= info.startTime && time < info.endTime) : true;
                    }
                case (uint)HHHD_List.GIFT_CONSUME:
                    {
                        var info = this.GetConsumeGiftInfo();
                        var time = ServerTime.Instance.Timestamp;
                        return info != null ? !(time >= info.startTime && time < info.endTime) : true;
                    }
                case (uint)HHHD_List.GIFT_BLACKMARKET:
                    {
                        var time = ServerTime.Instance.Timestamp;
                        return this.BlackMarketOutTime() <= time;
                    }
                case (uint)HHHD_List.GIFT_LOGIN:
                    {
                        return !this.LoginGiftIsOpen;
                    }
                case (uint)HHHD_List.GIFT_MONSTER:
				{
                    return this.cacheMsg_monster != null ? this.cacheMsg_monster.endTime < ServerTime.Instance.Timestamp : true;
				}
                case (uint)HHHD_List.GIFT_ROBBER:
                    {
                        return !this.RobberIsOpen;
                    }
                case (uint)HHHD_List.GIFT_THALYERGIFT:
                    {
                        return !CheckThayerGiftIsOpen();
                    }
                case (uint)HHHD_List.GIFT_THALYER:
                    {
                        return !CheckThayerIsOpen();
                    }
            }
            return true;
		}
        /// <summary>
        /// 活动是否已经过去
        /// </summary>
        /// <returns></returns>
        public bool IsOutTime()
        {
            // The results are combined with AND, so this is true only when all eight activities
            // report out. A single open activity makes it false. GIFT_EXCHANGE is not part of the
            // check.
            bool isOver = false;
			isOver = this.IsOutTime((uint)HHHD_List.GIFT_PAY);
			isOver &= this.IsOutTime((uint)HHHD_List.GIFT_CONSUME);
			isOver &= this.IsOutTime((uint)HHHD_List.GIFT_BLACKMARKET);
			isOver &= this.IsOutTime((uint)HHHD_List.GIFT_LOGIN);
			isOver &= this.IsOutTime((uint)HHHD_List.GIFT_MONSTER);
            isOver &= this.IsOutTime((uint)HHHD_List.GIFT_ROBBER);
			isOver &= this.IsOutTime((uint)HHHD_List.GIFT_THALYERGIFT);
            isOver &= this.IsOutTime((uint)HHHD_List.GIFT_THALYER);
		    return isOver;
        }
        /// <summary>
        /// 充值活动数据
        /// </summary>
        /// <param name="msg"></param>
		public void Get_29_14(Proto.GiftPayActivityInfoMsg_29_14 msg)
		{
			// The same list instance is reused and cleared, so every message rebuilds it from
			// scratch. A null message leaves it empty but non-null.
			if(this.cacheMsg_pay == null)
			{
				this.cacheMsg_pay = new List<PCustomDataType.PPayActivityInfo>();
			}
			this.cacheMsg_pay.Clear();
			if(msg != null && msg.info != null)
			{
				foreach (var item in msg.info)
				{
					// Entries with any other showType are dropped. Later updates and lookups only
					// ever see showType 1 entries.
					if(item.showType == 1)
						this.cacheMsg_pay.Add(item);
				}
			}
            // UPDATE_Pay_Gift_Info is sent even when only consume entries arrived; no consume code
            // is sent from here.
            CalcutePayHHHD();
            this.DataUpdate(NewYearActivityMode.UPDATE_Pay_Gift_Info);
		}
        /// <summary>
        /// 充值和消费活动数据更新
        /// </summary>
        /// <param name="msg"></param>
        public void Update_29_15(Proto.GiftUpdatePayActivityInfoMsg_29_15 msg)
        {
            // Patches are ignored until a non-empty list exists, so a 29_15 message that arrives
            // before 29_14 is lost.
            if (this.cacheMsg_pay == null 
                || this.cacheMsg_pay.Count == 0)
			{
				return;
			}
            List<int> types = new List<int>();
			if(msg != null && msg.info != null)
			{
				for (int i = 0; i < msg.info.Count; i++)
				{
					// Entries are matched by id, and ids not in the cache are skipped. The type of
					// each matched entry is recorded so that only the affected panels get an
					// update code below.
					PCustomDataType.PPayActivityInfo data = this.cacheMsg_pay.Find(x=>x.id == msg.info[i].id);
					if(data != null)
					{
						types.Add(data.type);
						data.value = msg.info[i].value;
						if(msg.info[i].state != null && data.data != null)
						{
                            for (int j = 0; j < msg.info[i].state.Count; j++)
                            {
                                // Reward rows are matched by index. Both state and times are
                                // overwritten, while unknown indices are ignored.
                                PCustomDataType.PPayData state = data.data.Find(x=>x.index == msg.info[i].state[j].index);
                                if(state != null)
                                {
                                    state.state = msg.info[i].state[j].state;
                                    state.times = msg.info[i].state[j].times;
                                }
                            }
						}
					}
				}
                // The dots are recomputed once after all patches. A null message skips both the
                // recomputation and the notifications.
                CalcutePayHHHD();
                if (types.Contains((int)GiftType.PAY))
                {
                    this.DataUpdate(UPDATE_Pay_Gift_Info);
                }
                if (types.Contains((int)GiftType.CONSUME))
                {
                    this.DataUpdate(UPDATA_Consume_Gift_Info);
                }
			}
        }
        /// <summary>
        /// Sets one reward row of one activity to state 2, recomputes the pay and consume dots, and
        /// sends the code matching that activity's type. The recomputation and notification still
        /// run when the index is not found. Nothing happens when the id is unknown or the entry has
        /// no rows.
        /// </summary>
        public void Update_29_16(uint id, byte index)
        {
            if (this.cacheMsg_pay != null)
            {
                var cache = this.cacheMsg_pay.Find(x=>x.id == id);
                if (cache != null && cache.data != null)
                {
                    var info = cache.data.Find(x => x.index == index);
                    if (info != null)
                    {
                        info.state = 2;
                    }
                    CalcutePayHHHD();
                    switch (cache.type)
                    {
                        case (int)GiftType.PAY:
                            {
                                this.DataUpdate(UPDATE_Pay_Gift_Info);
                            }
                            break;
                        case (int)GiftType.CONSUME:
                            {
                                this.DataUpdate(UPDATA_Consume_Gift_Info);
                            }
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// 获取黑市结束时间 秒
        /// </summary>
        /// <returns></returns>
        public uint BlackMarketOutTime()
        {
            // Returns 0 when no market data is cached, which IsOutTime reads as already ended.
            return this.cacheMsg_blackMarket != null ? this.cacheMsg_blackMarket.endTime : 0;
        }
        /// <summary>
        /// 获取黑市下次刷新时间
        /// </summary>
        /// <returns></returns>
        public uint BlackMarketNextRefreshTime()
        {
            return this.cacheMsg_blackMarket != null ? this.cacheMsg_blackMarket.nextRefreshTime : 0;
        }
        /// <summary>
        /// 刷新黑市价格
        /// </summary>
        /// <returns></returns>
        public uint BlackMarketRefreshPrice()
        {
            // Refresh cost in diamonds from the cached message, or 0 when no market data is
            // cached.
            return this.cacheMsg_blackMarket != null ? this.cacheMsg_blackMarket.refreshDiam : 0;
        }

        /// <summary>
        /// 黑市商品剩余秒杀数量
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public int GetBlackMarketGoodsRemainBuyTimes(uint key)
        {
            // For a config row whose num is positive, num is a purchase cap reduced by the count
            // in buyLog and clamped at 0. With num 5: a logged count of 3 gives 2, a count of 7
            // gives 0, and no log entry gives 5. A num of 0 or below is returned unchanged. An id
            // without a config row gives 0.
            var giftBlackmarketCfg = BaseDataMgr.instance.GetDataById<SysGiftBlackmarket>(key);
            if (giftBlackmarketCfg != null)
            {
                if (giftBlackmarketCfg.num > 0)
                {
                    PCustomDataType.PKeyValue existNum = (this.cacheMsg_blackMarket != null && this.cacheMsg_blackMarket.buyLog != null) ? this.cacheMsg_blackMarket.buyLog.Find(x=>x.key == key) : null;
                    return (int)(existNum != null ? (giftBlackmarketCfg.num >= existNum.val ? giftBlackmarketCfg.num - existNum.val : 0) : giftBlackmarketCfg.num);
                }
                else
                {
                    return giftBlackmarketCfg.num;
                }
            }
            return 0;
        }

        public List<PCustomDataType.PGiftBlackMarket> GetBlackMarketGoodsList()
        {
            // Returns the cached list itself, not a copy, or null when no market data is cached.
            return this.cacheMsg_blackMarket != null ? this.cacheMsg_blackMarket.list : null;
        }

        /// <summary>
        /// Turns the dot on as soon as one listed good that has a config row is either unlimited
        /// (onetime below 0) or still has remainTimes left, provided the market has not been
        /// clicked. It returns right away after setting it. In every other case, including when
        /// there is no data, the dot is switched off.
        /// </summary>
        private void CalcuteBlackMarketHHHD()
        {
            if (cacheMsg_blackMarket != null
                && cacheMsg_blackMarket.list != null)
            {
                for (int i = 0; i < this.cacheMsg_blackMarket.list.Count; i++)
                {
                    uint id = this.cacheMsg_blackMarket.list[i].id;

                    SysGiftBlackmarket cfg = BaseDataMgr.instance.GetDataById<SysGiftBlackmarket>(id);
                    if (cfg != null)
                    {
                        if (cfg.onetime < 0 || this.cacheMsg_blackMarket.list[i].remainTimes > 0)
                        {
                            if (!this.blackMarketClick)
                            {
                                this.SetHHHDState((uint)HHHD_List.GIFT_BLACKMARKET, true);
                                return;
                            }
                        }
                    }
                }
            }
            this.SetHHHDState((uint)HHHD_List.GIFT_BLACKMARKET, false);
        }
        /// <summary>
        /// 黑市数据
        /// </summary>
        /// <param name="msg"></param>
        public void Get_29_114(Proto.GiftBlackMarketMsg_29_114 msg)
        {
            // Replaces the whole cache. A null message clears the market, and the dot then goes
            // off.
            this.cacheMsg_blackMarket = msg;
            this.CalcuteBlackMarketHHHD();
            this.DataUpdate(NewYearActivityMode.UPDATE_BLACKMARKET);

        }
        /// <summary>
        /// 更新商人对应的剩余数量
        /// </summary>
        /// <param name="id"></param>
        /// <param name="remainNum"></param>
        public void Update_29_115(uint id, uint remainNum)
        {
            if (this.cacheMsg_blackMarket != null)
            {
                if (cacheMsg_blackMarket.list != null)
                {
                    PCustomDataType.PGiftBlackMarket cache = this.cacheMsg_blackMarket.list.Find(x => x.id == id);
                    if (cache != null)
                    {
                        cache.remainTimes = remainNum;
                    }
                }

                //累计已购买次数
                SysGiftBlackmarket cfg = BaseDataMgr.instance.GetDataById<SysGiftBlackmarket>(id);
               
                if (cacheMsg_blackMarket.buyLog == null)
                {
                    cacheMsg_blackMarket.buyLog = new List<PCustomDataType.PKeyValue>();
                }

                PCustomDataType.PKeyValue existNum = cacheMsg_blackMarket.buyLog.Find(x => x.key == id);
                if(existNum == null)
                {
                    cacheMsg_blackMarket.buyLog.Add(new PCustomDataType.PKeyValue() { key = id, val = 1 });
                }
                else
                {
                    existNum.val += 1;
                }
                
                
            }
            // Runs even without cached data, in which case the dot is just switched off.
            this.CalcuteBlackMarketHHHD();
            this.DataUpdate(NewYearActivityMode.UPDATE_BLACKMARKET);
        }

        /// <summary>
        /// 某个活动开始或结束后的通知
        /// </summary>
        /// <param name="actState"></param>
        public void Update_29_118(List<PCustomDataType.PActState> actState)
		{
            // isOpenRankActivity records whether any rank-type activity in this batch has state 1.
            // isGetRankActivityInfo records whether any rank-type activity appeared in the batch
            // at all.
            bool isOpenRankActivity = false;
            bool isGetRankActivityInfo = false;
            if(actState != null)
        	{
        		for (int i = 0; i < actState.Count; i++)
        		{
        		    // Only pay and consume are recomputed here. The other festival ids listed are
        		    // deliberately no-ops, and ids not listed are ignored.
        		    switch(actState[i].actId)
        		    {
                    //充值
        		    case (uint)HHHD_List.GIFT_PAY:
        		        this.CalcutePayHHHD();
                        this.DataUpdate(NewYearActivityMode.UPDATE_Pay_Gift_Info);
        		    	break;
                    //消费
        		    case (uint)HHHD_List.GIFT_CONSUME:
                        this.CalcutePayHHHD();
                        this.DataUpdate(NewYearActivityMode.UPDATA_Consume_Gift_Info);
        		    	break;
        		    case (uint)HHHD_List.GIFT_MONSTER:
        		    	break;
        		    case (uint)HHHD_List.GIFT_BLACKMARKET:
        		    	break;
        		    case (uint)HHHD_List.GIFT_LOGIN:
        		    	break;
        		    case (uint)HHHD_List.GIFT_ROBBER:
        		    	break;
        		    case (uint)HHHD_List.GIFT_EXCHANGE:
        		    	break;
        		    case (uint)HHHD_List.GIFT_THALYERGIFT:
                        break;
                    case (uint)HHHD_List.GIFT_THALYER:
                        break;
                    case (uint)HHHD_List.JINBI_SHIELLING_ACTIVITY:
                    case (uint)HHHD_List.CHALLENGE_TYRANT_ACTIVITY:
                    case (uint)HHHD_List.KING_OF_SOUL_ACTIVITY:
                    case (uint)HHHD_List.CARIBOHARD_WITH_GOLD_ACTIVITY:
                    case (uint)HHHD_List.MARRY_ACTIVITY:
                    case (uint)HHHD_List.DEVOTIOUS_INCENSE_CAN_ACTIVITY:
                    case (uint)HHHD_List.EQUIP_MELTING_FREE_ACTIVITY:
                    case (uint)HHHD_List.FREE_EQUIP_SMELTING_ACTIVITY:
                        {
                            // The flag is only ever set to true within the batch. One opened
                            // activity is enough, whatever the order of the entries.
                            if (actState[i].state == 1) isOpenRankActivity = true;
                            isGetRankActivityInfo = true;
                            break;
                        }
                    case (uint)HHHD_List.HHHD_BOSS_ZORK_DOOR_ACTIVITY:
                    {
                        // A state change of this activity only makes a call into its own control,
                        // without reading the state.
                        ZorkDoorBossControl.Instance.Send_156_1();
                        break;
                    }
                    
                    case ((uint)HHHD_List.GUILD_ACTIVITY_GUILD_BOSS):
                    {
                        GuildBossControl.Instance.send_161_1();
                        break;
                    }
                    }
        		}
            }
            // ActivityMode is written only when at least one rank-type activity was in the batch.
            // It is then set to false if none of them had state 1.
            if(isGetRankActivityInfo)
            {
                ActivityMode.Instance.HaveOpenRankActivity = isOpenRankActivity;
            }
		}


        #region 年兽

        /// <summary>
        /// Returns the end time of the cached monster entry, or 0 when none is cached.
        /// </summary>
        public long GetNewYearMonsterOutTime()
        {
            return this.cacheMsg_monster != null ? this.cacheMsg_monster.endTime : 0;
        }

        public int GetNewYearMonsterRemainTime()
        {
            // The current time in milliseconds is divided by 1000 before subtracting, so the end
            // time is treated as seconds. For example, an end time of 1000 and a current time of
            // 990500 ms give 1000 - 990 = 10. A past end time is clamped to 0.
            long time = NewYearActivityMode.Instance.GetNewYearMonsterOutTime() - ServerTime.GetMilliSecond() / 1000;
            time = time < 0 ? 0 : time;
            return (int)time;
        }

        public List<uint> GetNewYearMonsterAward()
        {
            if(this.cacheMsg_monster != null)
            {
                 // The SysGiftDungeon row is looked up by the cached id, and its hurt_reward is
                 // expanded through GetDropItems. The result is null when there is no cached entry
                 // or no config row.
                 var cfg = BaseDataMgr.instance.GetDataById<SysGiftDungeon>(this.cacheMsg_monster.id);
                 return cfg != null ? BaseDataMgr.instance.GetDropItems(cfg.hurt_reward, true) : null;
            }
            return null;
        }

        public uint GetMonsterActSceneId()
        {
            if(this.cacheMsg_monster != null)
            {
                var cfg = BaseDataMgr.instance.GetDataById<SysGiftDungeon>(this.cacheMsg_monster.id);
                // Returns the row's junp_map, or 0 when there is no cached entry or no config row.
                return cfg != null ? cfg.junp_map : 0;
            }
            return 0;
        }

		public void Get_154_1(Proto.GiftDungeonInfoMsg_154_1 msg)
		{
            // Only the first entry of the message is kept. An empty or missing list clears the
            // cache.
            if (msg == null || msg.info == null || msg.info.Count == 0)
            {
                this.cacheMsg_monster = null;
            }
            else
            {
                this.cacheMsg_monster = msg.info[0];
            }
			bool show = false;
			// The order of these tests matters. With no cached entry IsOutTime returns true, which
			// short-circuits before remainTimes is read on a null entry. The dot shows only while
			// the dungeon is open and remaining tries are above 0.
			if(!this.IsOutTime((uint)HHHD_List.GIFT_MONSTER) 
                && this.cacheMsg_monster.remainTimes > 0)
			{
				show = true;
			}
			this.SetHHHDState((uint)HHHD_List.GIFT_MONSTER,show);

		    this.DataUpdate(NewYearActivityMode.UPDATE_Monster_Info);
		}

		public void Update_154_2(ulong hurt)
		{
			// The value is overwritten, not added to, so each message carries the full total.
			this.monsterHurt = hurt;
			this.DataUpdate(NewYearActivityMode.UPDATE_Monster_Hurt);
		}

		public void Update_154_3(List<ushort> list)
		{
			this.monsterEventList = list;
			this.DataUpdate(NewYearActivityMode.UPDATE_Monster_Event);
		}

		public void Update_154_4()
		{
			this.DataUpdate(NewYearActivityMode.UPDATE_Monster_SelectRest);
		}

        #endregion



        /// <summary>
        /// Inserts or overwrites the flag for one activity, then rescans every flag to refresh
        /// ShowTips. Every red-dot change therefore passes through this method.
        /// </summary>
        private void SetHHHDState(uint id, bool state)
        {
            if (this.tipsDic.ContainsKey(id))
            {
                this.tipsDic[id] = state;
            }
            else
            {
                this.tipsDic.Add(id, state);
            }
            this.CalcuteAllHHHD();
        }

        /// <summary>
        /// Each type's dot is first set false, then set true at the first reward row whose state is
        /// 1. With no list at all, both dots end false, and the same happens when neither type is
        /// present in the list.
        /// </summary>
        private void CalcutePayHHHD()
        {
            if (this.cacheMsg_pay != null)
            {
                var pay = GetPayGiftInfo();
                //充值
                this.SetHHHDState((uint)HHHD_List.GIFT_PAY, false);
                if (pay != null && pay.data != null)
                {
                    for (int i = 0; i < pay.data.Count; i++)
                    {
                        if (pay.data[i].state == 1)
                        {
                            this.SetHHHDState((uint)HHHD_List.GIFT_PAY, true);
                            break;
                        }
                    }
                }
                //消费
                this.SetHHHDState((uint)HHHD_List.GIFT_CONSUME, false);
                pay = GetConsumeGiftInfo();
                if (pay != null && pay.data != null)
                {
                    for (int i = 0; i < pay.data.Count; i++)
                    {
                        if (pay.data[i].state == 1)
                        {
                            this.SetHHHDState((uint)HHHD_List.GIFT_CONSUME, true);
                            break;
                        }
                    }
                }

            }
            else
            {
                this.SetHHHDState((uint)HHHD_List.GIFT_PAY, false);
                this.SetHHHDState((uint)HHHD_List.GIFT_CONSUME, false);
            }
        }

        /// <summary>
        /// ShowTips is true when at least one tracked activity has its flag set, and false when all
        /// flags are false or none exist.
        /// </summary>
        private void CalcuteAllHHHD()
        {
            //活动状态   
            bool isHave = false;
            foreach (var item in this.tipsDic)
            {
                if (item.Value)
                {
                    isHave = true;
                    break;
                }
            }
            this.ShowTips = isHave;         
        }

		/// <summary>
		/// Returns the first cached entry of PAY type, or null when the list is missing, empty or
		/// has no such entry.
		/// </summary>
		public PCustomDataType.PPayActivityInfo GetPayGiftInfo()
		{
			if(this.cacheMsg_pay != null && this.cacheMsg_pay.Count > 0)
			{
                return this.cacheMsg_pay.Find(x => x.type == (int)GiftType.PAY);
			}
			return null;
		}

		/// <summary>
		/// Same lookup as GetPayGiftInfo but for the CONSUME type.
		/// </summary>
		public PCustomDataType.PPayActivityInfo GetConsumeGiftInfo()
		{
            if (this.cacheMsg_pay != null && this.cacheMsg_pay.Count > 0)
			{
                return this.cacheMsg_pay.Find(x => x.type == (int)GiftType.CONSUME);
			}
			return null;
		}

        /// <summary>
        /// Scans the SysFestival table in its stored order and returns the first row the filter
        /// accepts. It returns null when no row matches or the table is missing.
        /// </summary>
        public SysFestival GetCfg(Filter filter)
        {
            List<SysFestival> list = BaseDataMgr.instance.GetDataListByType<SysFestival>();
            if(list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if(filter(list[i]))
                    {
                        return list[i];
                    }
                }
            }
            return null;
        }

        public List<PCustomDataType.PLoginActive> LoginInfo
        {
            get 
            {
                return this.loginInfo;
            }
        }


        public uint LoginGiftEndTime
        {
            get
            {
                return this.loginGiftEndTime;
            }
        }

        public bool CheckLoginGiftRedPoint()
        {
            // True when at least one login entry has state 1. Entries set to state 2 by
            // UpdateLoginGiftGetReward no longer count.
            return this.loginInfo.Find(g => g.state == 1) != null;
        }

        public bool CheckRobberRedPoint()
        {
            // With no task (taskId 0) the result is always false. Otherwise status must be 1 or 2
            // and the next time must have been reached. With robberNextTime 500 and a current time
            // of 500, the result is true.
            return taskId == 0 ? false : (status == 2 || status == 1) && robberNextTime <= ServerTime.Instance.Timestamp;
        }
        public bool LoginGiftIsOpen
        {
            get
            {
                // Both conditions are needed: the open flag 1 and an end time strictly later than
                // now.
                return this.loginGiftIsOpen == 1 && this.loginGiftEndTime > ServerTime.Instance.Timestamp;
            }
        }

        public void UpdateLoginGiftInfo(Proto.GiftLoginActiveMsg_29_109 msg)
        {
            // The list is replaced by the message's list rather than merged, so entries missing
            // from the message are gone.
            this.loginInfo = msg.info;
            this.loginGiftIsOpen = msg.isOpen;
            this.loginGiftEndTime = msg.endTime;
            this.SetHHHDState((uint)HHHD_List.GIFT_LOGIN, this.CheckLoginGiftRedPoint());
            this.DataUpdate(NewYearActivityMode.UPDATE_LOGINGIFT_INFO);
        }
        public void UpdateLoginGiftGetReward(Proto.GiftGetLoginActiveMsg_29_110 msg)
        {
            // Marks the claimed entry as state 2, then recomputes the dot from the entries still
            // in state 1. The update code is sent even when the id is not found.
            PCustomDataType.PLoginActive temp = this.loginInfo.Find(g=>g.id == msg.id);
            if(temp != null)
            {
                temp.state = 2;
            }
            this.SetHHHDState((uint)HHHD_List.GIFT_LOGIN, this.CheckLoginGiftRedPoint());
            this.DataUpdate(NewYearActivityMode.UPDATE_LOGINGIFT_GETREWARD_INFO);
        }


        public bool RobberIsOpen
        {
            get
            {
                // Open only while the flag is 1 and the end time is strictly in the future.
                return robberisOpen == 1 && robberEndTime > ServerTime.Instance.Timestamp;

            }
        }

        /// <summary>
        /// Ordering for login entries. An entry with state 1 sorts first, the rest follow by
        /// ascending state, and ties are broken by ascending fatalism. For l.state 2 and r.state 1
        /// the result is 1, so r comes first. When both have state 1, the result falls through to
        /// the fatalism comparison.
        /// </summary>
        public int Compare(PCustomDataType.PLoginActive l, PCustomDataType.PLoginActive r)
        {
            if(r.state == 1)
            {
                if(l.state != 1) return 1;
            }
            else if(l.state == 1) return -1;
            if(l.state < r.state) return -1;
            if (l.state > r.state) return 1;
            if(r.fatalism > l.fatalism) return -1;
            if(r.fatalism < l.fatalism) return 1;
            return 0;
        }

        public void UpdateRobberInfo(Proto.GiftStrangeTheftMsg_29_111 msg)
        {
            // All fields are copied before the red dot is computed, because CheckRobberRedPoint
            // reads the new taskId, status and robberNextTime.
            robberisOpen = msg.isOpen;
            taskId = msg.taskId;
            nowCount = msg.nowCount;
            maxCount = msg.maxCount;
            status = msg.status;
            robberEndTime = msg.endTime;
            robberNextTime = msg.nextTime;
            this.SetHHHDState((uint)HHHD_List.GIFT_ROBBER, this.CheckRobberRedPoint());
            this.DataUpdate(NewYearActivityMode.UPDATE_ROBBER_INFO);
        }

        public bool RobberTaskIsFinish
        {
            get
            {
                // Only exact equality counts as finished, so a count above maxCount does not.
                return nowCount == maxCount;
            }
        }

        public uint GetCurTaskDropId()
        {
            SysGiftTime cfg;
            if (taskId == 0)
            {
                // When there is no current task, the row with the fixed task id shown here is used
                // in its place.
                cfg = BaseDataMgr.instance.GetDataListByType<SysGiftTime>().Find(g => g.task_id == 801001);
            }
            else
            {
                cfg = BaseDataMgr.instance.GetDataListByType<SysGiftTime>().Find(g => g.task_id == taskId);
            }
            return cfg.reward_show;
        }

        public int GetCurTaskType()
        {
            // Returns the constant 16 whatever the current task is.
            return UPDATE_THALYERLIGHT_BUY_INFO;
        }

        public bool ThayerCanBuy
        {
            get
            {
                return ThayerBuyNum > 0;
            }
        }

        /// <summary>
        /// Writes the given state straight into the dot instead of re-evaluating
        /// CheckThayerRedPoint. A true value can therefore show the dot even if the offer is
        /// closed.
        /// </summary>
        public void ChangeThayerRedPointState(bool state)
        {
            ThayerIsShowTips = state;
            SetHHHDState((uint)HHHD_List.GIFT_THALYER, state);
            DataUpdate(UPDATE_THALYERLIGHT_BUY_INFO);
        }

        public bool CheckThayerRedPoint()
        {
            // Requires all of the following: the user gate, a positive buy count, the open flag
            // equal to 1, and an end time still in the future (checked again inside
            // CheckThayerIsOpen).
            return ThayerIsShowTips && (ThayerCanBuy && (ThayerIsOpen == 1 && CheckThayerIsOpen()));
        }

        /// <summary>
        /// The message content is not read. The dot is recomputed from the fields last set by
        /// UpdateThayerInfo.
        /// </summary>
        public void UpdateThayerBuyInfo(Proto.GiftByPurchaseMsg_29_113 msg)
        {
            SetHHHDState((uint)HHHD_List.GIFT_THALYER, CheckThayerRedPoint());
            DataUpdate(UPDATE_THALYERLIGHT_BUY_INFO);
        }

        public void UpdateThayerInfo(Proto.GiftNewYearPurchaseMsg_29_112 msg)
        {
            ThayerIsOpen = msg.isOpen;
            // The buy count comes from the message's isClose field, and ThayerCanBuy reads it as a
            // count above 0.
            ThayerBuyNum = msg.isClose;
            ThayerEndTime = msg.endTime;

            SetHHHDState((uint)HHHD_List.GIFT_THALYER, CheckThayerRedPoint());
            DataUpdate(UPDATE_THALYERLIGHT_INFO);
        }

        public bool CheckThayerIsOpen()
        {
            long time = ServerTime.Instance.Timestamp;
            // Requires both an end time strictly later than now and the open flag equal to 1.
            return ThayerEndTime > time && ThayerIsOpen == 1;
        }

        public void Get_29_116(Proto.GiftTeilTributeMsg_29_116 msg)
        {
            // Both the gift list and its end time are replaced. The dot depends only on the gate
            // and on the list being non-empty.
            ThayerGiftList = msg.list;
            ThayerGiftEndTime = msg.endTime;
            SetHHHDState((uint)HHHD_List.GIFT_THALYERGIFT, CheckThayerGiftRedPoint());
            DataUpdate(UPDATE_THALYERGIFT_INFO);
        }

        public void Update_29_117(Proto.GiftTeilTributeBuyMsg_29_117 msg)
        {
            // Only the list is replaced; the end time from 29_116 is kept.
            ThayerGiftList = msg.list;
            SetHHHDState((uint)HHHD_List.GIFT_THALYERGIFT, CheckThayerGiftRedPoint());
            DataUpdate(UPDATE_THALYERGIFT_BUY_INFO);
        }

        private bool CheckThayerGiftRedPoint()
        {
            // No time check is made, so a non-empty list can light the dot after the end time has
            // passed.
            return ThayerGiftIsShowTips && ThayerGiftCanBuy;
        }

        public bool CheckThayerGiftIsOpen()
        {
            long time = ServerTime.Instance.Timestamp;
            // Depends only on the end time, which is 0 until the first 29_116 message, so the gift
            // reads as closed before that.
            return ThayerGiftEndTime > time;
        }

        public bool ThayerGiftCanBuy
        {
            get
            {
                return ThayerGiftList.Count == 0 ? false : true;
            }                                                                                                                                                                                                                               
        }

        public PCustomDataType.PGiftTeilTribute GetThayerGiftId()
        {
            // When the list is empty, a newly created default entry is returned, so callers never
            // receive null from an empty list.
            return ThayerGiftList.Count == 0 ? new PCustomDataType.PGiftTeilTribute() : ThayerGiftList[0];
        }

        public void ChangeThayerGiftRedPointState(bool state)
        {
            ThayerGiftIsShowTips = state;
            // Like ChangeThayerRedPointState, this writes the state straight into the dot without
            // checking the list.
            SetHHHDState((uint)HHHD_List.GIFT_THALYERGIFT, state);
            DataUpdate(UPDATE_THALYERGIFT_INFO);
        }

        /// <summary>
        /// Predicate used by GetCfg to pick a SysFestival row.
        /// </summary>
        public delegate bool Filter(SysFestival cfg);

        /// <summary>
        /// Activity ids used as the keys of tipsDic and matched against actId in Update_29_118. The
        /// attribute lets Lua code use the values.
        /// </summary>
        [LuaCallCSharp()]
        public enum HHHD_List
        {
            GIFT_PAY = 473,
            GIFT_CONSUME = 472,
            GIFT_BLACKMARKET = 474,
            GIFT_LOGIN = 468,
            GIFT_MONSTER = 471,
            GIFT_ROBBER = 469,
            GIFT_EXCHANGE = 470,
            GIFT_THALYERGIFT = 475,
            GIFT_THALYER = 476,
            //击杀装备的活动活动
            JINBI_SHIELLING_ACTIVITY = 490,
            CHALLENGE_TYRANT_ACTIVITY =491,
            KING_OF_SOUL_ACTIVITY = 492,
            CARIBOHARD_WITH_GOLD_ACTIVITY = 493,
            MARRY_ACTIVITY = 494,
            DEVOTIOUS_INCENSE_CAN_ACTIVITY = 495,
            EQUIP_MELTING_FREE_ACTIVITY = 502,            //装备熔炼免费
            FREE_EQUIP_SMELTING_ACTIVITY = 503,           //装备熔炼优惠（打折出售）
            //僵尸入侵
            HHHD_BOSS_ZORK_DOOR_ACTIVITY = 498,              //boss降临==僵尸入侵
            //公会boss
            GUILD_ACTIVITY_GUILD_BOSS = 512,                        //公会Boss
        }
	}

}
