/*
 * Holds the client-side state for several reward activities and turns server messages into lists
 * and tip flags for the views. The activities are daily gifts, a 30-day monthly card, three pages
 * of growth funds, and daily and cumulative pay rewards. Each Update method replaces or patches
 * its own slice of state, recomputes the matching tip flag, then calls DataUpdate with one of the
 * code constants so subscribed views can redraw. The two GET_ codes go out through
 * DataUpdateWithParam together with the changed list index. Most lists start null and are only set
 * by their Update method, so views read them only after that call.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.Experience;
using Proto;
using PCustomDataType;
using com.game.manager;

namespace Assets.Scripts.com.game.module.CActivity
{
	public class CActivityMode : BaseMode<CActivityMode>
	{
		/// <summary>
		/// Event codes passed to DataUpdate; views switch on these to decide what to redraw.
		/// </summary>
		public const int UPDATE_DAILYGIFT_TIPS						= 1;
		public const int UPDATE_MONTHLYCARD_TIPS					= 2;
		public const int UPDATE_GROWTHFUND_TIPS						= 3;
		public const int UPDATE_DAILYGIFT							= 4;
		public const int UPDATE_DAILYGIFT_TREASUREBOX				= 5;
		public const int UPDATE_MONTHLYCARD							= 6;
		public const int UPDATE_GROWTHFUND							= 7;
		public const int UPDATE_DALIYPAY							= 8;
		public const int GET_DALIYPAY								= 9;
		public const int UPDATE_TOTALPAY							= 10;
		public const int GET_TOTALPAY								= 11;
        
		public List<PDailyGiftItem>							DailyGiftlist;
        public bool                                         dailyGiftTip;
        public bool                                         freeDailyGiftTip;
		/// <summary>
		/// Id of the free treasure-box gift; it is kept out of DailyGiftlist and tracked only
		/// through freeDailyGiftTip.
		/// </summary>
		public const uint									freeDailyGiftId                     = 1000;

		public List<MonthlyCardDailyReward>     MonthlyCardDailyRewardlist = new List<MonthlyCardDailyReward>();
		/// <summary>
		/// 1-based growth fund page (1 to 3) that the claim-by-id overload of UpdateGrowthFundlist
		/// applies to; GrowthFundView copies its page here before sending a claim.
		/// </summary>
		public byte                             page = 1;
		/// <summary>
		/// Each array holds exactly three pages, indexed by page - 1, with the page's funds and its
		/// claimed and total diamond sums.
		/// </summary>
		public List<PGrowFund>[]            	GrowthFundList = new List<PGrowFund>[3];
		public uint[]                   		claimedDiamond = new uint[3];
		public uint[]                   		totalDiamond = new uint[3];

		public bool[]                           growthFundTips = new bool[3];

		public string                           priviliage;
		public string                           price;
		public byte                             remainDays;
		public bool                             claimState;
		public PGoodsSimple						dailyRewardGoodInfo;
		public PayMonthCardViewInfoMsg_45_33	monthCardData;

		/// <summary>
		/// Numeric order matters: the 30-day list is sorted by these values, so claimable days come
		/// first, then unavailable days, then claimed days.
		/// </summary>
		public enum  DailyRewardState
		{
			NotClaimedYet = 0,
			Inavailable = 1,
			Claimed =2,
		}

		public struct MonthlyCardDailyReward
		{
			public DailyRewardState state;
			public int day;
		}

		public uint								dailyPayId;
		public List<PDailyPayGrade>				dailyPayList;
		public uint								hasPay;
		private bool							dailyPayTip;
		private bool							totalPayTip;

		public uint								totalPayId;
		public List<PTotalPayGrade>				totalPayList;
		public uint								diam;
		public uint								totalDays;

		public override bool ShowTips
		{
			get
			{
				return dailyGiftTip ||monthlyCardTip ||growthFundTip;
			}
		}

		/// <summary>
		/// Resets only the daily gift fields before the base clear; the card, fund and pay fields
		/// keep their values.
		/// </summary>
		public override void Clear()
		{
			DailyGiftlist = null;
			dailyGiftTip = false;
			freeDailyGiftTip = false;
			base.Clear ();
		}

		/// <summary>
		/// Rebuilds DailyGiftlist from the full server list, pulling the free gift out into
		/// freeDailyGiftTip (true while its state is 0).
		/// </summary>
		public void UpdateDailyGiftlist(GiftDailyGiftMsg_29_102 msg)
		{		
			DailyGiftlist = new List<PDailyGiftItem>();
			foreach (PDailyGiftItem data in msg.list)
			{
				if (data.id == freeDailyGiftId)
				{
					freeDailyGiftTip = (data.state == 0);
				}else
					DailyGiftlist.Add(data);
			}
			// Must run after both the list and the free flag are set, since the tip reads both.
			CalculteDailyGiftHHHD();

			DataUpdate(UPDATE_DAILYGIFT_TIPS);
			DataUpdate(UPDATE_DAILYGIFT);
		}

		/// <summary>
		/// Applies a claim: the free gift only clears its flag, and any other id gets state 1 in
		/// the list. An unknown id changes nothing but still recomputes the tip and notifies.
		/// </summary>
		public void UpdateDailyGiftTreasurebox(uint id)
		{
			if (id == freeDailyGiftId)
			{
				freeDailyGiftTip = false;
			}
			else if (DailyGiftlist != null)
			{
				foreach (PDailyGiftItem data in DailyGiftlist)
				{
					if (data.id == id)
					{
						data.state = 1;
						break;
					}
				}
			}
			CalculteDailyGiftHHHD();

			DataUpdate(UPDATE_DAILYGIFT_TIPS);
			DataUpdate(UPDATE_DAILYGIFT_TREASUREBOX);
		}

		/// <summary>
		/// No gift data changes here, but liveness-gated gifts may have become claimable, so the
		/// tip is recomputed and the box view redrawn.
		/// </summary>
		public void UpdateLivenessInfo()
		{
			CalculteDailyGiftHHHD();
			DataUpdate(UPDATE_DAILYGIFT_TIPS);
			DataUpdate(UPDATE_DAILYGIFT_TREASUREBOX);
		}

		/// <summary>
		/// Sets dailyGiftTip when the free gift is unclaimed, or when any type 1 gift with state 0
		/// has val at or below current liveness. For example, val 60 with liveness 75 lights the
		/// tip, while val 90 does not.
		/// </summary>
		private void CalculteDailyGiftHHHD()
		{
			if (freeDailyGiftTip)
			{
				dailyGiftTip = true;
				return;
			}
			if (DailyGiftlist != null)
			{
				foreach (PDailyGiftItem data in DailyGiftlist)
				{
					if (data.type == 1 && data.state == 0 && data.val <= Singleton<ExperienceMode>.Instance.CurLivenessValue)
					{
						dailyGiftTip = true;
						return;
					}
				}
			}
			dailyGiftTip = false;
		}

		public bool monthlyCardTip
		{
			get
			{
				// A card with days left shows the tip until today's reward is claimed; zero days
				// never shows it.
				return remainDays == 0 ? false : !claimState;
			}
		}

		/// <summary>
		/// Stores the whole card view and rebuilds the 30-day list; msg.dailyReward needs at least
		/// one entry because its first item is read.
		/// </summary>
		public void UpdateMonthlyCardDailyRewardlist(PayMonthCardViewInfoMsg_45_33 msg)
		{
			monthCardData = msg;
			price = msg.price.ToString();
			priviliage = msg.desc;
			remainDays = msg.remainDays;
			claimState = msg.state;
			dailyRewardGoodInfo = msg.dailyReward[0];
			UpdateMonthlyCardDailyRewardlist (msg.state);
			DataUpdate (UPDATE_MONTHLYCARD_TIPS);
		}

		/// <summary>
		/// Used after a daily claim: it stores the new remaining days and marks today claimed, so
		/// today's slot turns Inavailable.
		/// </summary>
		public void UpdateMonthlyCardDailyRewardlist(byte remainDays)
		{
			this.remainDays = remainDays;
			claimState = true;
			UpdateMonthlyCardDailyRewardlist (true);
			DataUpdate (UPDATE_MONTHLYCARD_TIPS);
		}

		public bool doIHaveMonthlyCard
		{
			get
			{
				// Also counts a card with zero remaining days whose claim state is set.
				return remainDays > 0 || claimState;
			}
		}

		/// <summary>
		/// Builds 30 entries: days up to 30 - remainDays are Claimed, the next day is NotClaimedYet
		/// unless state is true, and later days are Inavailable. For example, remainDays 27 and
		/// state false gives days 1-3 Claimed, day 4 NotClaimedYet and days 5-30 Inavailable.
		/// </summary>
		private void UpdateMonthlyCardDailyRewardlist(bool state)
		{
			int claimedCount = 30 - remainDays;	// number of days you have claimed
			MonthlyCardDailyRewardlist.Clear ();
			for (int i = 1; i <= 30; ++i) {
				MonthlyCardDailyReward daily;
				daily = new MonthlyCardDailyReward ();
				if(!doIHaveMonthlyCard){
					daily.state = DailyRewardState.Inavailable;
				}
				else if (i <= claimedCount) {
					daily.state = DailyRewardState.Claimed;
				}else if (i == claimedCount + 1) {
					daily.state = state == true? DailyRewardState.Inavailable: DailyRewardState.NotClaimedYet;
				}else {
					daily.state = DailyRewardState.Inavailable;
				}
				daily.day = i;
                MonthlyCardDailyRewardlist.Add(daily);
            }
            // Sorts by state, then by day, so each state group stays in day order.
            MonthlyCardDailyRewardlist.Sort((MonthlyCardDailyReward a, MonthlyCardDailyReward b) =>
            {
                int rv = a.state - b.state;
                if (rv == 0)
                {
                    return a.day - b.day;
                }
                return rv;
            }
                );
            DataUpdate(UPDATE_MONTHLYCARD);
        }

		public bool growthFundTip
		{
			get
			{
				return growthFundTips[0] || growthFundTips[1] || growthFundTips[2];
			}
		}

		/// <summary>
		/// Rebuilds all three pages from a full list. Each fund goes to page fund.page - 1, so page
		/// must be 1 to 3, and each fund needs at least one reward. Its first reward count adds to
		/// the page total, and also to the claimed sum when state is 2; a state 1 fund raises its
		/// page tip.
		/// </summary>
		public void UpdateGrowthFundlist(List<PGrowFund> info)
		{
			for(int i = 0; i < 3; i ++)
			{
				GrowthFundList[i] = new List<PGrowFund>();
				claimedDiamond[i] = 0;
				totalDiamond[i] = 0;
			}
			foreach (PGrowFund fund in info) {
				int j = fund.page - 1;
				if(!growthFundTips[j] && fund.state == 1)
				{
					growthFundTips[j] = true;
				}
				GrowthFundList[j].Add(fund);
				if(fund.state == 2)
				{
					claimedDiamond[j] += fund.reward[0].count;
				}
				totalDiamond[j] += fund.reward[0].count;
			}
			for(int page = 0; page < 3; page ++)
			{
				GrowthFundList[page].Sort (CompareStateAndType);
			}
			DataUpdate (UPDATE_GROWTHFUND_TIPS);
			DataUpdate (UPDATE_GROWTHFUND);
		}

		/// <summary>
		/// Ascending by state priority from Seq, then by type, then by max.
		/// </summary>
		private int CompareStateAndType(PGrowFund fund1, PGrowFund fund2)
		{
			if (fund1.state != fund2.state){
				return Seq (fund1.state).CompareTo (Seq (fund2.state));
			}
			if (fund1.type != fund2.type){
				return fund1.type.CompareTo (fund2.type);
			}
			if (fund1.max != fund2.max){
				return fund1.max.CompareTo (fund2.max);
			}
			return 0;
		}

		/// <summary>
		/// State的优先级处理，将State设置为优先级序号,领取、不能领取、已领
		/// </summary>
		/// <returns>The priority.</returns>
		private int Seq(byte state)
		{
			if (state == 1) {
				return 0;
			}if (state == 0) {
				return 1;
			}
			return 2;
		}

		/// <summary>
		/// Replaces one fund by id. claimedDiamond grows by its first reward when the new state is
		/// 2, and the page tip is raised if any fund on the page has state 1.
		/// </summary>
		public void UpdateGrowthFundlist(PGrowFund fund)
		{
			int page = fund.page - 1;
			for (int i = 0; i < GrowthFundList [page].Count; i++) {

				if (GrowthFundList[page][i].id == fund.id)
				{
					GrowthFundList[page][i] = fund;
					if(fund.state == 2)
					{
						claimedDiamond[page] += fund.reward[0].count;
					}
				}

				if(!growthFundTips[page] && GrowthFundList[page][i].state == 1)
				{
					growthFundTips[page] = true;
				}
			}
			GrowthFundList [page].Sort (CompareStateAndType);
			DataUpdate (UPDATE_GROWTHFUND_TIPS);
			DataUpdate (UPDATE_GROWTHFUND);
		}

		/// <summary>
		/// Handles a claim reply on the page stored in this.page: the fund is marked 2 and its
		/// reward added to claimedDiamond. The tip is cleared first, so it ends true only if some
		/// fund on the page still has state 1.
		/// </summary>
		public void UpdateGrowthFundlist(ushort id)
		{
			int page = this.page - 1;
			growthFundTips[page] = false;
			for (int i = 0; i < GrowthFundList [page].Count; i++) {
				if (GrowthFundList[page][i].id == id)
				{
					GrowthFundList[page][i].state = 2;
					claimedDiamond[page] += GrowthFundList[page][i].reward[0].count;
				}
				if(!growthFundTips[page] && GrowthFundList[page][i].state == 1)
				{
					growthFundTips[page] = true;
				}
			}
			GrowthFundList[page].Sort(CompareStateAndType);
			DataUpdate (UPDATE_GROWTHFUND_TIPS);
			DataUpdate (UPDATE_GROWTHFUND);
		}

		public bool LeiChongTip
		{
			get
			{
				return dailyPayTip || totalPayTip;
			}
		}

		public void UpdateDailyPaylist(GiftDailyPayMsg_29_105 msg)
		{
			dailyPayId = msg.id;
			hasPay = msg.hasPay;
			dailyPayList = msg.list;
			// Tip is lit when any grade has state 1; a null list counts as none.
			dailyPayTip = dailyPayList != null && dailyPayList.Exists(o => o.state == 1);
			DataUpdate(UPDATE_DALIYPAY);
		}

		/// <summary>
		/// Marks the grade matching diam as state 2 and sends its index with GET_DALIYPAY; the diam
		/// must be in the list, since FindIndex returns -1 otherwise.
		/// </summary>
		public void UpdateDailyPaylist(uint diam)
		{
			int index = dailyPayList.FindIndex(o => o.diam == diam);
			dailyPayList[index].state = 2;
			dailyPayTip = dailyPayList != null && dailyPayList.Exists(o => o.state == 1);
			DataUpdateWithParam(GET_DALIYPAY, index);
		}

		public void UpdateGiftTotalPaylist(GiftTotalPayMsg_29_107 msg)
		{
			totalPayId = msg.id;
			diam = msg.diam;
			totalDays = msg.rate;
			totalPayList = msg.list;
			totalPayTip = totalPayList != null && totalPayList.Exists(o => o.state == 1);
			DataUpdate(UPDATE_TOTALPAY);
		}
		/// <summary>
		/// Same pattern as the daily pay overload, keyed by days and sent with GET_TOTALPAY.
		/// </summary>
		public void UpdateGiftTotalPaylist(uint days)
		{
			int index = totalPayList.FindIndex(o => o.days == days);
			totalPayList[index].state = 2;
			totalPayTip = totalPayList != null && totalPayList.Exists(o => o.state == 1);
			DataUpdateWithParam(GET_TOTALPAY, index);
		}
		
	}
}
