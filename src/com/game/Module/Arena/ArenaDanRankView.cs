/*
 * Drives the arena ranking popup, which switches between the current season's ranking and the last
 * season's. Assigning CurType resets paging and asks ArenaMode for page one of the chosen list.
 * The answer arrives through ArenaMode.dataUpdated, whose handler refreshes the header and appends
 * rows. Dragging the list to its bottom shows WaitingView and asks for the next page while
 * ArenaMode reports more pages; UpdateItems or requestData then closes that spinner again.
 * startCount records how many rows are already filled, so each page writes only the new rows.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.utils;
using Com.Game.Module.Waiting;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System;
using PCustomDataType;

namespace Com.Game.Module.Arena
{
	public class ArenaDanRankView : BaseView<ArenaDanRankView> 
	{
		UILabel titleName;
		
		UILabel MePos;
		UILabel MeScroce;
		UILabel EndTime;
		UILabel EndTimeDesc;

		Button btn_Chagne;
		
		UIScrollView sc;
		UIGrid grid;
		
		GameObject None;
		
		private List<SysFightReward> FightRewardVoList = new List<SysFightReward>();
		private List<SysArenaRank> ArenaRankVoList = new List<SysArenaRank>();
		
		private int _curtype;

		/// <summary>
		/// These scroll measurements are used to detect when the list has been dragged to its end.
		/// </summary>
		private float _startY;
		private float _boundsHeight;
		private float _clipHeight;
		
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}
		
		/// <summary>
		/// Any assignment of 0 or 1, even of the current value, restarts from page 1 and sends a
		/// new request. Other values are only stored.
		/// </summary>
		public int CurType
		{
			set
			{
								
				_curtype = value;
				
				switch(_curtype)
				{
				case 0:
				{
						startCount = 0;
						Singleton<ArenaMode>.Instance.CurPage = 1;
						Singleton<ArenaMode>.Instance.isReset = true;
						Singleton<ArenaMode>.Instance.ApplyArenaRankingInfo();

						break;
				}
				case 1:
				{
						startCount = 0;
						Singleton<ArenaMode>.Instance.CurPage = 1;
						Singleton<ArenaMode>.Instance.isReset = true;
						Singleton<ArenaMode>.Instance.ApplyArenaLastRankingInfo();
										
						break;
				}

				}
			}
			
			get
			{
				return _curtype;
			}
		}
		
		protected override void Init()
		{
			FindInChild<UIWidgetContainer>("Background/background").onClick = (go) =>
			{
				CloseView();
			};
	
			titleName = FindInChild<UILabel>("title/label");
			MePos = FindInChild<UILabel>("mePos");
			MeScroce = FindInChild<UILabel>("meScore");
			EndTime = FindInChild<UILabel>("time");
			EndTimeDesc = FindInChild<UILabel>("time/desc");
			btn_Chagne = FindInChild<Button>("btn_Chagne");
			btn_Chagne.onClick = OnChange;
			
			sc = FindInChild<UIScrollView>("RankListPanel");
			InitAuctionSV();

			grid = FindInChild<UIGrid>("RankListPanel/Grid");
			
			FightRewardVoList = BaseDataMgr.instance.GetDataListByType<SysFightReward>();
			ArenaRankVoList = BaseDataMgr.instance.GetDataListByType<SysArenaRank>();

			None = FindChild("None");
		}
		
		protected override void HandleAfterOpenView ()
		{
			base.HandleAfterOpenView();

			ChangeViewInfo();

		}

		void InitAuctionSV()
		{
			_startY = sc.transform.localPosition.y;

			sc.onDragProcess = (delegate(Vector3 o) 
			                    {
				_boundsHeight = sc.bounds.size.y;
				_clipHeight = sc.panel.baseClipRegion.w;
				
				// The bottom is in view when the distance dragged plus the visible height reaches
				// the content height. For example, a start of 0, a move of 300, a clip of 400 and
				// bounds of 700 give 700 >= 700, so more rows load.
				if(Math.Abs(sc.transform.localPosition.y - _startY) + _clipHeight >= _boundsHeight)
				{
					_boundsHeight = sc.bounds.size.y;
					
					Singleton<WaitingView>.Instance.OpenView(true);
					requestData();

				}

			});						
		}

		void requestData()
		{

			// When no further page is allowed, the spinner opened by the drag is closed here,
			// because no update will arrive to close it.
			if(Singleton<ArenaMode>.Instance.isReset && Singleton<ArenaMode>.Instance.CurPage < Singleton<ArenaMode>.Instance.CurPageSum)
			{

				if (CurType == 0)
				{
					Singleton<ArenaMode>.Instance.ApplyArenaRankingInfo();
				}
				else
				{
					Singleton<ArenaMode>.Instance.ApplyArenaLastRankingInfo();
				}
				
			}
			else
			{
				Singleton<WaitingView>.Instance.CloseView();
			}

		}
		void ChangeViewInfo()
		{
			btn_Chagne.label.text = CurType == 0 ? "历史排行" : "当前排行";
			titleName.text =  CurType == 0 ? "积分排行" : "历史排行";
			EndTimeDesc.text = CurType == 0 ? "赛季倒计时：" : "赛季时间：";
			
			if(CurType == 0)
			{
				
				// A zero position or score is shown as "--".
				MePos.text = Singleton<ArenaMode>.Instance.MePos == 0 ? "--" : Singleton<ArenaMode>.Instance.MePos.ToString();
				
				MeScroce.text =  Singleton<ArenaMode>.Instance.MeScore == 0 ? "--" : Singleton<ArenaMode>.Instance.MeScore.ToString();
				
				// The remaining time is seasonTime minus the server time. Once the season end has
				// passed, the text reads "已结束" instead.
				if(Singleton<ArenaMode>.Instance.myArenaVo.seasonTime > com.game.module.SystemData.ServerTime.Instance.Timestamp)
				{
					EndTime.text =  TimeUtil.GetTimeDdHhmmss2((int)Singleton<ArenaMode>.Instance.myArenaVo.seasonTime-com.game.module.SystemData.ServerTime.Instance.Timestamp);
					
				}else
				{
					EndTime.text = "已结束";
				}
				
			}
			else
			{
				MePos.text = Singleton<ArenaMode>.Instance.LastMePos == 0 ? "--" : Singleton<ArenaMode>.Instance.LastMePos.ToString();
				MeScroce.text = Singleton<ArenaMode>.Instance.LastMeScore == 0 ? "--" : Singleton<ArenaMode>.Instance.LastMeScore.ToString();
				EndTime.text = TimeUtil.GetTimeMMDD(Singleton<ArenaMode>.Instance.LastStartTime) + " - " + TimeUtil.GetTimeMMDD(Singleton<ArenaMode>.Instance.LastEndTime);
			}

		}
		
		/// <summary>
		/// Rows below this index were written by earlier pages. After a first page of 10 entries it
		/// is 10, and when the list grows to 20, only rows 10 to 19 are filled. The CurType setter
		/// resets it to 0, so switching lists rewrites every row.
		/// </summary>
		private int startCount = 0;

		void UpdateItems()
		{
			List<PHeroesScoreRank> pvlist = Singleton<ArenaMode>.Instance.HeroesScoreRankList;
			int count = Singleton<ArenaMode>.Instance.HeroesScoreRankList.Count;
			
			List<GameObject> itemlist = VoUtils.GetGameObjList(grid, count);

		
			// The None placeholder appears only when the list is empty.
			None.SetActive(count <= 0);

			for(int i = startCount; i < itemlist.Count; i++)
			{

				NGUITools.FindInChild<UILabel>(itemlist[i], "pos").text = string.Format("第{0}名", pvlist[i].pos);
				NGUITools.FindInChild<UILabel>(itemlist[i], "name").text = pvlist[i].name;

				UILabel rankLb = NGUITools.FindInChild<UILabel>(itemlist[i], "Dan");
				ArenaMainView.DanVo danVo = Singleton<ArenaMainView>.Instance.GetDanInfo((ArenaMainView.Dan)pvlist[i].rank);
				rankLb.text = danVo.name;
				rankLb.effectStyle = UILabel.Effect.Outline;
				rankLb.effectColor = danVo.colorEffect;

				// Dans flagged IsChange get a gradient over a white base colour. Other dans get a
				// solid colour from colorTog with the gradient switched off.
				if (danVo.IsChange)
				{
					rankLb.color = Color.white;
					rankLb.applyGradient = true;
					rankLb.gradientTop = danVo.colorTog;
					rankLb.gradientBottom = danVo.colorButtom;
				}
				else
				{
					rankLb.applyGradient = false;
					rankLb.color = danVo.colorTog;
				}
				

				NGUITools.FindInChild<UILabel>(itemlist[i], "score").text = pvlist[i].score.ToString();
				
				GameObject tips = NGUITools.FindChild(itemlist[i],"tips");
				
			}
			startCount = count;

			Singleton<WaitingView>.Instance.CloseView();
		}

		private void OnChange(GameObject go)
		{
			// Toggles between 0 and 1, and the setter then resets paging and requests the other
			// list.
			CurType = CurType > 0 ? 0 : 1;
		}
		
		public void OpenView(int type = 0)
		{
			// Opening always starts on the current ranking at page 1.
			CurType = 0;
			base.OpenView();
		}
		
		public override void RegisterUpdateHandler()
		{
			Singleton<ArenaMode>.Instance.dataUpdated += UpdateArenaMainView;
		}
		
		public override void CancelUpdateHandler()
		{
			Singleton<ArenaMode>.Instance.dataUpdated -= UpdateArenaMainView;
		}
		
		void UpdateArenaMainView(object sender, int code)
		{
			// Both ranking codes refresh the same way, because ChangeViewInfo and UpdateItems read
			// CurType and the shared rank list.
			if (code == Singleton<ArenaMode>.Instance.UPDATE_HeroesScoreRank) {
				ChangeViewInfo();
				UpdateItems();
			}else if (code == Singleton<ArenaMode>.Instance.UPDATE_HeroesScoreRankLast) {
				ChangeViewInfo();
				UpdateItems();
			}
		}
	}
}
