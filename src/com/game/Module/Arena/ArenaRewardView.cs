/*
 * Shows the arena reward screen in two modes: daily rewards per dan (CurType 0) and season rewards
 * per rank bracket (CurType 1). Init caches widgets once and loads both reward tables, sorting the
 * dan table by descending id. Opening the view and pressing the toggle button both run
 * ChangeViewInfo and then UpdateItems, and both read CurType, so it must be set first. UpdateItems
 * fills one reused grid and, after a short timer, scrolls to the row that matches the player's
 * current dan or rank. The remaining classes are plain data holders for arena state, challengers
 * and rank rows, plus a comparer for challengers.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace Com.Game.Module.Arena
{
	/// <summary>
	/// 王者争霸奖励界面
	/// </summary>
	public class ArenaRewardView : BaseView<ArenaRewardView>
	{
		private UILabel titleName;
		private GameObject EveryDayReward;
		private GameObject SeasonReward;
		
		private UILabel MeLastPos;
		private UILabel MeLastReward;
		private UILabel EndTime;
		private UILabel MePos;
		private UISprite MeLastRewardIcon;
		private Button btn_Chagne;
		
		private UIScrollView sc;
		private UIGrid grid;
		private List<SysFightReward> FightRewardVoList = new List<SysFightReward>();
		private List<SysArenaRank> ArenaRankVoList = new List<SysArenaRank>();
		/// <summary>
		/// 0 selects the daily view and 1 the season view. Text, table choice and the
		/// ChangeViewInfo branch treat any non-zero value as season, but the panel SetActive calls
		/// need exactly 1.
		/// </summary>
		private int _curtype;
		/// <summary>
		/// Starting y of the scroll view. It is the base for the scroll targets computed in
		/// UpdateItems.
		/// </summary>
		private float scTransfromY;
		
		public ArenaRewardView()
        {
        }
		public override ViewLayer layerType
        {
			get
            {
				return ViewLayer.NoneLayer;
			}
		}

		/// <summary>
		/// Setting this does not refresh the screen. Callers must run ChangeViewInfo and
		/// UpdateItems afterwards, as OnChange does.
		/// </summary>
		public int CurType
        {
			get{return _curtype;}
			set
            {
				_curtype = value;
				switch (_curtype)
				{
				case 0:
					break;
				case 1:
					break;
				}
			}
		}
		
		protected override void Init ()
		{
			FindInChild<UIWidgetContainer> ("Background/background").onClick = (o) => {
				CloseView();
			};
			
			titleName = FindInChild<UILabel> ("title/label");
			
			this.EveryDayReward = this.FindChild ("EveryDayReward");
			this.SeasonReward = this.FindChild ("SeasonReward");
			
			this.MeLastPos = this.FindInChild<UILabel> ("EveryDayReward/pos");
			this.MeLastReward = this.FindInChild<UILabel> ("EveryDayReward/reward");
			this.MeLastRewardIcon = this.FindInChild<UISprite> ("EveryDayReward/reward/icon");
			
			this.MePos = this.FindInChild<UILabel> ("SeasonReward/pos");
			this.EndTime = this.FindInChild<UILabel> ("SeasonReward/time");
			
			this.btn_Chagne = this.FindInChild<Button>("btn_Chagne");
			btn_Chagne.onClick = OnChange;
			
			sc = FindInChild<UIScrollView> ("RankListPanel");
			// Read here, before any scrolling, so that later targets are measured from the panel's
			// original position.
			scTransfromY = sc.transform.localPosition.y;
			grid = FindInChild<UIGrid> ("RankListPanel/Grid");
			
			FightRewardVoList = BaseDataMgr.instance.GetDataListByType<SysFightReward> ();
			ArenaRankVoList = BaseDataMgr.instance.GetDataListByType<SysArenaRank> ();	
			// After this sort, index 0 holds the highest id. With ids 1 to 5 the order is
			// 5,4,3,2,1, so index Count - LastDan points at the row whose id equals LastDan: with
			// Count 5 and LastDan 2 that is index 3, id 2. This mapping holds only when the ids
			// run from 1 to Count without gaps.
			ArenaRankVoList.Sort((o1, o2) => 
			                     {
				return (int)(o2.id - o1.id);
			}
			);
		}
		
		protected override void HandleAfterOpenView ()
		{
			base.HandleAfterOpenView ();
			ChangeViewInfo ();
			UpdateItems ();
		}
		
		private void ChangeViewInfo ()
		{
			EveryDayReward.SetActive (CurType == 0);
			SeasonReward.SetActive (CurType == 1);
			btn_Chagne.label.text = CurType == 0 ? "查看赛季奖励" : "查看每日奖励";
			titleName.text = CurType == 0 ? "每日奖励" : "赛季奖励";
			if (CurType == 0)
			{
				// A LastDan of 0 means there was no dan in the previous period. That branch shows
				// "--" and a reward of 0, but still uses the icon from the first row's reward.
				if (Singleton<ArenaMode>.Instance.myArenaVo.LastDan > 0)
				{
					var vo = Singleton<ArenaMainView>.Instance.GetDanInfo((ArenaMainView.Dan)Singleton<ArenaMode>.Instance.myArenaVo.LastDan);
					MeLastPos.text = vo.name;
					MeLastPos.effectStyle = UILabel.Effect.Outline;
					MeLastPos.effectColor = vo.colorEffect;
					// For gradient dans the base color is set to white, so the gradient top and
					// bottom carry the dan's colors.
					if (vo.IsChange)
					{
						MeLastPos.color = Color.white;
						MeLastPos.applyGradient = true;
						MeLastPos.gradientTop = vo.colorTog;
						MeLastPos.gradientBottom = vo.colorButtom;
					}
					else
					{
						MeLastPos.applyGradient = false;
						MeLastPos.color = vo.colorTog;
					}
					
					var rankInfo = BaseDataMgr.instance.GetDataById<SysDrop>(ArenaRankVoList[ArenaRankVoList.Count - Singleton<ArenaMode>.Instance.myArenaVo.LastDan].daily_award);
					// Only the first entry of the drop list is shown: element 0 is the item used
					// for the icon and element 1 is the amount.
					MeLastRewardIcon.SetItemIcon(rankInfo.drop_list[0][0]);
					MeLastReward.text = rankInfo.drop_list[0][1].ToString();
				}
				else
				{
					MeLastPos.text = "--";
					var rankInfo = BaseDataMgr.instance.GetDataById<SysDrop>(ArenaRankVoList[0].daily_award);
					MeLastRewardIcon.SetItemIcon(rankInfo.drop_list[0][0]);
					MeLastReward.text = "0";
				}
			}
			else
			{
				// A MePos of 0 means the player is unranked.
				MePos.text = Singleton<ArenaMode>.Instance.MePos == 0 ? "--" : Singleton<ArenaMode>.Instance.MePos.ToString();
				
				ShowSeasonTime ();
			}
		}
		
		private void UpdateItems ()
		{
			int selectIndex = 0;
			int preRank = 0;
			
			// The grid is sized to the row count of the table for the current mode. Row i shows
			// entry i of that list.
			var goList = VoUtils.GetGameObjList (grid, CurType == 0 ? ArenaRankVoList.Count : FightRewardVoList.Count);
			
			for (var i = 0;i<goList.Count;i++)
			{
				// Every row holds both layouts, and only the one for the current mode stays
				// active.
				NGUITools.FindChild(goList[i], "Item1").SetActive(CurType == 0);
				NGUITools.FindChild(goList[i], "Item2").SetActive(CurType == 1);
				if (CurType == 0)
				{
					NGUITools.FindInChild<UISprite>(goList[i], "Item1/posIcon").spriteName = ArenaRankVoList[i].icon;
					var posLabel = NGUITools.FindInChild<UILabel>(goList[i], "Item1/pos");
					
					var vo = Singleton<ArenaMainView>.Instance.GetDanInfo((ArenaMainView.Dan)(int)ArenaRankVoList[i].id);
					posLabel.text = vo.name;
					posLabel.effectStyle = UILabel.Effect.Outline;
					posLabel.effectColor = vo.colorEffect;
					if (vo.IsChange)
					{
						posLabel.color = Color.white;
						posLabel.applyGradient = true;
						posLabel.gradientTop = vo.colorTog;
						posLabel.gradientBottom = vo.colorButtom;
					}
					else
					{
						posLabel.applyGradient = false;
						posLabel.color = vo.colorTog;
					}
					NGUITools.FindInChild<UILabel>(goList[i], "Item1/num").text = Singleton<ArenaMode>.Instance.MeScore + "/" + ArenaRankVoList[i].rank_score;

					var rankInfo = BaseDataMgr.instance.GetDataById<SysDrop>(ArenaRankVoList[i].daily_award);
					
					NGUITools.FindInChild<UISprite>(goList[i], "Item1/rewardIcon").SetItemIcon(rankInfo.drop_list[0][0]);
					NGUITools.FindInChild<UILabel>(goList[i], "Item1/reward").text = rankInfo.drop_list[0][1].ToString();
					
					// The tip marks the row whose id equals the player's current dan. The same row
					// index is kept for the scroll.
					NGUITools.FindChild(goList[i], "Item1/tips").SetActive(ArenaRankVoList[i].id == Singleton<ArenaMode>.Instance.myArenaVo.dan);
					if (ArenaRankVoList[i].id == Singleton<ArenaMode>.Instance.myArenaVo.dan)
					{
						selectIndex = i;
					}
				}
				else
				{
					// preRank turns single rank limits into brackets. With ranks 1, 3, 10 the rows
					// read 第1名, 第2-3名, 第4-10名. This requires the table to come back in ascending
					// rank order, because it is not sorted here.
					if (preRank == 0)
					{
						NGUITools.FindInChild<UILabel>(goList[i], "Item2/pos").text = string.Format("第{0}名", FightRewardVoList[i].rank);
					}
					else
					{
						NGUITools.FindInChild<UILabel>(goList[i], "Item2/pos").text = string.Format("第{0}-{1}名", preRank, FightRewardVoList[i].rank);
					}
					var rankInfo = BaseDataMgr.instance.GetDataById<SysDrop>((uint)FightRewardVoList[i].rank_award);
					NGUITools.FindInChild<UISprite>(goList[i], "Item2/rewardIcon").SetItemIcon(rankInfo.drop_list[0][0]);
					NGUITools.FindInChild<UILabel>(goList[i], "Item2/reward").text = rankInfo.drop_list[0][1].ToString();
					
					// The tip shows when the player is ranked and MePos falls inside the bracket
					// [preRank, rank]. For the first row preRank is 0, so any rank up to its limit
					// matches.
					NGUITools.FindChild(goList[i], "Item2/tips").SetActive(Singleton<ArenaMode>.Instance.MePos != 0 && Singleton<ArenaMode>.Instance.MePos >= preRank && Singleton<ArenaMode>.Instance.MePos <= FightRewardVoList[i].rank);
					if (Singleton<ArenaMode>.Instance.MePos != 0 && Singleton<ArenaMode>.Instance.MePos >= preRank && Singleton<ArenaMode>.Instance.MePos <= FightRewardVoList[i].rank)
					{
						selectIndex = i;
					}
					preRank = FightRewardVoList[i].rank + 1;
				}
			}
			
			// The scroll runs 0.1 s later, using the captured goList and selectIndex. If no row
			// matched, selectIndex stays 0 and the first row is targeted. Any of the last three
			// rows scrolls to the fixed y 294 instead of the row's own offset.
			vp_Timer.In(0.1f, delegate{
				if (selectIndex >= goList.Count - 3)
				{
					ExtendUtils._MoveTo(sc, new Vector3(sc.transform.localPosition.x, 294, 0),8);
				}
				else
				{
					ExtendUtils._MoveTo(sc, new Vector3 (sc.transform.localPosition.x, - goList [selectIndex].transform.localPosition.y + scTransfromY, 0), 8);
				}
			});
		}
		
		private void ShowSeasonTime ()
		{
			// seasonTime and the server timestamp are compared directly. The difference is shown
			// as a countdown, or 已结束 once the time has passed.
			if (Singleton<ArenaMode>.Instance.myArenaVo.seasonTime > com.game.module.SystemData.ServerTime.Instance.Timestamp)
			{
				EndTime.text = TimeUtil.GetTimeDdHhmmss2((int)Singleton<ArenaMode>.Instance.myArenaVo.seasonTime - com.game.module.SystemData.ServerTime.Instance.Timestamp);
			}
			else
			{
				EndTime.text = "已结束";
			}
		}
		
		void OnChange (GameObject go)
		{
			// Flips between 0 and 1, then redraws in the same order as on open.
			CurType = CurType > 0 ? 0 : 1;
			ChangeViewInfo ();
			UpdateItems ();
		}
		
		public void OpenView (int type = 0)
		{
			// Every open starts on the daily view, whatever mode was last shown.
			CurType = 0;
			base.OpenView ();
		}
	}
	
	/// <summary>
	/// The player's own arena state. The reward view reads dan, LastDan and seasonTime from here.
	/// </summary>
	public class ArenaVo
	{
		public byte challengeResult;
		public List<PCustomDataType.PKeyValue> reward;	//上次排名奖励
		public uint rank;               // 排名
		public uint bestRank;           // 最好排名
		public ushort challengeRemainTimes;  // 剩余挑战次数
		public ushort win;              // 本次连胜场次
		public uint cd;                 // 冷却时间
		public int rankAwardId;
		public ushort buyTimes;
		
		public uint UpScore;
		public uint score;
		/// <summary>
		/// dan is matched against SysArenaRank ids to place the tip. LastDan indexes the table
		/// sorted by descending id.
		/// </summary>
		public byte dan;
		public byte LastDan;
		public uint seasonTime;
	}
	
	public class ChallengerVo
	{
		public bool canChallenge = true;
		public ulong roleId;
		public uint weapon;
		public ushort rank;
		public string name;
		public uint level;
		public ulong fightNum;
		public byte job;
		public byte sex;
		public byte turnLvl;
		public uint fashion;
		public uint wing;
		public List<PCustomDataType.PKeyValue> rewardList = new List<PCustomDataType.PKeyValue>();
		
		public byte weaponStar;
		public byte fashionStar;
		public byte wingStar;
		
		public string custumIcon = string.Empty;
		
		public byte dan;
		public byte result;
	}

	public class RankVo
	{
		public ushort rank;
		public string name;
		public uint level;
		public ulong fightNum;
	}
	
	/// <summary>
	/// Orders challengers by ascending fightNum.
	/// </summary>
	public class ICChallengerVo : IComparer<ChallengerVo>
	{
		public int Compare(ChallengerVo x, ChallengerVo y)
		{
			return x.fightNum.CompareTo(y.fightNum);
		}
	}	
}
