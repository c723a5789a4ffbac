/*
 * Holds the client's achievement state and tells listeners through DataUpdate codes which part
 * changed. The state covers the server snapshot kept in Info, the point total, the level and the
 * history list. UpdateInfo must run before the reward, update and tip-check calls. Those calls
 * search Info.list for the entry with a matching type and subtype, then move ids from its doList
 * (claimable) to its doneList (claimed). A separate private doList records ids that were already
 * announced. OpenMessageView uses it to build popups only for new claimable ids, then opens the
 * first popup or defers it.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;
using System;
using System.Collections.Generic;

namespace com.game.module.Achievement
{
	class AchievementMode : BaseMode<AchievementMode>
	{
		/// <summary>
		/// Ids already announced or seeded from a snapshot by UpdateMessageAchieve; this is
		/// separate from the per-entry doList inside Info.
		/// </summary>
		List<uint> doList = new List<uint>();
		/// <summary>
		/// Codes passed to DataUpdate so listeners know which part changed.
		/// </summary>
		public const byte UPDATE_ACHIEVE = 1;
		public const byte UPDATE_POINT = 2;
		public const byte UPDATE_LVL = 3;
		public const byte UPDATE_ACHIEVEHISTORY = 4;

		/// <summary>
		/// Number of title rows in static data, read once when the instance is created.
		/// </summary>
		public readonly int AchieveLvlMax = BaseDataMgr.instance.GetDataListByType<SysAchievementTitleVo>().Count;

		public AchieveAchieveMsg_37_1 Info { get; private set; }



		public uint MyPoint { get; set; }

		/// <summary>
		/// Popups built by OpenMessageView; only element 0 is opened here, and this class never
		/// removes entries.
		/// </summary>
		public List<AchievementMessageView> messageList = new List<AchievementMessageView>();

		public List<PCustomDataType.PKeyValue> historyList;

		/// <summary>
		/// Cleared when a popup opens and set again by a one-second timer, so popups open at most
		/// once per second.
		/// </summary>
		private bool canOpenMessageView=true;

		public override bool ShowTips
		{
			get { return isViewTips; }
		}

		/// <summary>
		/// True only while feature 226 is open and some entry in Info has at least one claimable
		/// id.
		/// </summary>
		public bool isViewTips { get; private set; }


    /// <summary>
    /// 获取成就信息
    /// </summary>
    /// <param name="msg"></param>
		public void UpdateInfo(AchieveAchieveMsg_37_1 msg)
		{
			Info = msg;
			CheckViewTips();
		}

    /// <summary>
    /// 一键获取
    /// </summary>
    /// <param name="list"></param>
		public void OnGetRewardAll(List<uint> list)
		{
			uint diamond = 0U;
			// Sums reward over every id found; for example, rewards of 100 and 50 give one delayed
			// ShowItem call with 150.
			uint goldValue = 0U;
			foreach (var item in list)
			{
				var vo = BaseDataMgr.instance.GetDataById<SysAchievementVo>(item);
				if (vo != null)
				{
					diamond += vo.item_reward[1];
					goldValue += (uint)vo.reward;
					var ac = Info.list.Find(ac2 => ac2.type == vo.type && ac2.subtype == vo.subtype);
					ac.doList.Remove(item);
					ac.doneList.Add(item);
					CheckViewTips();
				}
			}
			vp_Timer.In(0.5f, () =>
			{
				Singleton<com.game.module.main.MainView>.Instance.ShowItem(500001UL, goldValue, true);
			});


			// Raised once after the whole batch, not once per id.
			DataUpdate(UPDATE_ACHIEVE);
		}

    /// <summary>
    /// 获取成就
    /// </summary>
    /// <param name="id"></param>
		public void OnGetReward(uint id)
		{
			var vo = BaseDataMgr.instance.GetDataById<SysAchievementVo>(id);
			if (vo != null)
			{
				var ac = Info.list.Find(ac2 => ac2.type == vo.type && ac2.subtype == vo.subtype);
				ac.doList.Remove(id);
				ac.doneList.Add(id);
				CheckViewTips();
			}
			// The timer runs even when vo is null, but it shows nothing in that case.
			vp_Timer.In(0.5f, () =>
			{
				if (vo != null)
				{
					Singleton<com.game.module.main.MainView>.Instance.ShowItem(500001UL, (uint)vo.reward, true);
				}
			});

			DataUpdate(UPDATE_ACHIEVE);
		}

    /// <summary>
    /// 更新成就信息
    /// </summary>
    /// <param name="msg"></param>
		public void UpdateAchieve(AchieveUpdateMsg_37_3 msg)
		{
			// Updates that arrive before the first snapshot are dropped; no DataUpdate is raised
			// here.
			if (Info == null) return;
			var ac = Info.list.Find(ac2 => ac2.type == msg.type && ac2.subtype == msg.subtype);
			ac.n = msg.n;
			ac.doList = msg.doList;
			CheckViewTips();
		}

    /// <summary>
    /// 成就历史数据
    /// </summary>
    /// <param name="msg"></param>
		public void UpdateAchieveHistory(AchieveHistoryMsg_37_13 msg)
		{
			historyList = msg.historyList;
			DataUpdate(UPDATE_ACHIEVEHISTORY);
		}

		private void CheckViewTips()
		{
			isViewTips = OpenLevelLimitManager.CheckOpenState(226, false) && Info.list.FindIndex(ac => ac.doList.Count > 0) >= 0;
		}


    /// <summary>
    /// 更新成就点 
    /// </summary>
    /// <param name="point"></param>
		public void UpdatePoint(uint point)
		{
			MyPoint = point;
			DataUpdate(UPDATE_POINT);
		}
    /// <summary>
    /// 自己更新成就点
    /// </summary>
		public void UpdatePoint()
		{
			DataUpdate(UPDATE_POINT);
		}

    /// <summary>
    /// 更新成就等级
    /// </summary>
    /// <param name="lvl"></param>
		public void UpdateLvl(byte lvl)
		{
			MeVo.instance.AchieveLvl = lvl;
			MeVo.instance.UpdateTitleInfo();
			DataUpdate(UPDATE_LVL);
		}

		/// <summary>
		/// Every claimable id in the snapshot is added, so those ids never produce a popup in
		/// OpenMessageView.
		/// </summary>
		public void UpdateMessageAchieve(AchieveAchieveMsg_37_1 msg)
		{
			List<PCustomDataType.PAchieve> pAchieveList = msg.list;
			for (int i = 0; i < pAchieveList.Count; i++)
			{
				if (pAchieveList[i].doList.Count != 0)
				{
					doList.AddRange(pAchieveList[i].doList);
				}
			}
		}

		public void OpenMessageView(AchieveUpdateMsg_37_3 msg)
		{
			SysGuideLimitVo guideVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(226u);
			// Below the level stored in guide row 226, no popups are built.
			if (MeVo.instance.Level < guideVo.lvl)
			{
				return;
			}
			List<SysAchievementTypeVo> typeList = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();

			for (int i = msg.doList.Count - 1; i >= 0; i--)
			{
				if (!doList.Contains(msg.doList[i]))
				{
					var vo = BaseDataMgr.instance.GetDataById<SysAchievementVo>(msg.doList[i]);
					for (int j = 0; j < typeList.Count; j++)
					{
						if (vo != null && typeList[j].type == vo.type)
						{
							// Checked again because several type rows may share one type; this
							// keeps it to one popup per id.
							if (!doList.Contains(msg.doList[i]))
							{
								doList.Add(msg.doList[i]);
								AchievementMessageView msgView = new AchievementMessageView();
								msgView.Show(vo.name, vo.dec, typeList[j].icon);
								msgView.SetData(vo);
								messageList.Add(msgView);
							}
						}
					}
				}
			}

			if (messageList.Count > 0)
			{
				// During a scene change, MapMode receives the first popup's OpenView to run later,
				// replacing any callback stored there.
				if (Singleton<com.game.module.map.MapMode>.Instance.IsChangingScene)
				{
					Singleton<com.game.module.map.MapMode>.Instance.changeMapFunc = messageList[0].OpenView;
				}
				else
				{

					// Outside scene changes, a call within one second of the last opening opens
					// nothing.
					if (canOpenMessageView)
					{
						canOpenMessageView = false;

						messageList[0].OpenView();
						vp_Timer.In(1.0f, () => { canOpenMessageView = true; });
					}
				}

			}
		}

	}
}
