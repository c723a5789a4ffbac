/*
 * Shows a popup announcing a newly opened activity, with its reward items in a scrolling row, and
 * works through a queue of pending activity announcements. Every entry point first checks the
 * activity's open state. OpenViewById also needs a crontab config row whose open_des is not "0";
 * when a check fails it calls CheckCanShow instead of opening. CheckCanShow opens the first
 * ExperienceMode.ShowList entry whose value is false. If no such entry is left and the view is
 * still on screen, it animates a copy of the panel to the main view and closes. After opening,
 * HandleAfterOpenView sets the text, then ShowList parses the reward ids and builds one grid cell
 * per id.
 */
using UnityEngine;

using com.game;
using com.game.module.test;
using com.game.module.main;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.Experience;
using com.game.utils;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Tips
{
	public class ActivitysShowView : BaseView<ActivitysShowView>
	{
		/// <summary>
		/// 描述
		/// </summary>
		private UILabel desc;
		/// <summary>
		/// 活动id
		/// </summary>
		public uint ActivitysId;
		/// <summary>
		/// Config row for the current id. It is null when opened through OpenViewByOther or
		/// OpenViewByActivityId; then HandleAfterOpenView shows Desc, and OnGo opens by guide id
		/// instead of through ExperienceMode.
		/// </summary>
		SysCrontabActivity sysVo;
		private string Desc;
		private GameObject temp_;
		private UIScrollView sv_;
		private UIGrid grid_;
		/// <summary>
		/// Reward item ids parsed from the config row's rewards string, sized to the grid; cleared
		/// before close so a later open without a row builds zero cells.
		/// </summary>
		private int[] cacheDta = null;
		public ActivitysShowView()
		{
		}
		public override string url
		{
			get
			{
				return "UI/Tips/ActivitysShowView.assetbundle";
			}
		}
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
		public override int panelID
		{
			get
			{
				return 556;
			}
		}
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}
		public override bool IsCloseCantrol
		{
			get
			{
				return false;
			}
		}
		protected override void Init()
		{

			desc = FindInChild<UILabel>("anchor/desc");
			FindInChild<Button>("anchor/btn_use").onClick = OnGo;
			FindInChild<Button>("anchor/close").onClick = OnClose;
			temp_ = FindChild("anchor/go_cost/temp_");
			sv_ = FindInChild<UIScrollView>("anchor/go_cost/list/sv_");
			grid_ = sv_.gameObject.FindInChild<UIGrid>("grid_");

		}
		public void OpenViewById(uint id)
		{
			Singleton<ExperienceMode>.Instance.ChangeShowListState(id);
			ActivitysId = id;
			sysVo = BaseDataMgr.instance.GetDataById<SysCrontabActivity>(ActivitysId);
			// Any failed condition skips this activity and moves on to the next pending one, so a
			// closed activity never gets a popup.
			if (!OpenLevelLimitManager.CheckOpenState((int)id) || sysVo == null || sysVo.open_des=="0")//未开启
			{
				//开启下一个活动
				CheckCanShow();
				return;
			}
			base.OpenView();

		}
		public override void OpenView(object param)
		{
			// A null param goes straight to the base open. A param that parses as an unsigned
			// integer, e.g. "12", goes to OpenViewById(12) and returns. A non-numeric param first
			// tries the next pending activity, then still falls through to the base open.
			if (param != null)
			{
				uint id = 0;
				if (uint.TryParse(param.ToString(), out id))
				{
					OpenViewById(id);
					return;
				}
				else
				{
					CheckCanShow();
				}
			}
			base.OpenView(param);
		}
		/// <summary>
		/// For ids that may have no crontab row: sysVo is cleared so the caller's text is shown,
		/// and the go button uses the guide path.
		/// </summary>
		public void OpenViewByOther(uint id, string desc)
		{
			Singleton<ExperienceMode>.Instance.ChangeShowListState(id);
			if (!OpenLevelLimitManager.CheckOpenState((int)id))
				return;
			ActivitysId = id;
			sysVo = null;
			Desc = desc;
			base.OpenView();
		}

		public void OpenViewByActivityId(uint id)
		{
			if (!OpenLevelLimitManager.CheckOpenState((int)id))
				return;
			ActivitysId = id;
			sysVo = null;
			// The text is read from the daily activity table's open_des for the same id.
			Desc = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(id).open_des;
			base.OpenView();
		}
		/// <summary>
		/// ShowList is walked in enumeration order, and only the first false entry is opened. With
		/// none left, the anchor is cloned and handed to MainRightView at the anchor's local
		/// position before this view closes.
		/// </summary>
		public void CheckCanShow()
		{
			bool has = false;
			foreach (var item in Singleton<ExperienceMode>.Instance.ShowList)
			{
				if (item.Value == false)
				{
					has = true;
					OpenViewById(item.Key);
					break;
				}
			}
			if (!has)
			{
				if (this.IsOpened && this.gameObject != null)
				{
					GameObject act = this.FindChild("anchor");
					Singleton<MainRightView>.Instance.FlyToLimitActBtn(GameObject.Instantiate<GameObject>(act), act.transform.localPosition);
					this.CloseView();
				}

			}
		}
		protected override void HandleAfterOpenView()
		{
			if (sysVo != null)
			{
				// A row whose open_des is "0" at display time skips ahead to the next pending
				// activity, and its name is not shown.
				if (sysVo.open_des == "0")
				{
					CheckCanShow();
					
				}
				else
				{
					desc.text = string.Format("{0}活动已开启", sysVo.name);
				}

			}
			else
			{
				desc.text = Desc;
			}
			base.HandleAfterOpenView();
			ShowList();
		}
		protected override void HandleBeforeCloseView()
		{
			cacheDta = null;
			base.HandleBeforeCloseView();
		}
		private void OnClose(GameObject go)
		{
			CheckCanShow();
		}
		private void OnGo(GameObject go)
		{

			// Teleporting only proceeds on a wild map. Elsewhere a message is shown, all views
			// close and the queue continues with the next activity.
			if (!MapParser.Instance.IsWildMap)
			{
				MessageManager.Show("正在副本中，无法传送至活动场景", MessageManager.ShowType.NORMAL);
				ViewManager.CloseAllView();
				CheckCanShow();
				return;
			}
			ViewManager.CloseAllView();
			if (sysVo != null)
			{
				Singleton<ExperienceMode>.Instance.OpenExperieItem((int)sysVo.id);
			}
			else
			{
				UIGuideConst.openByUIGuideID2((int)ActivitysId);
			}
			// Flags the limited-activity fast model as clicked and refreshes it with 187 before
			// advancing the queue.
			Singleton<LimitActFastModel>.Instance.clicked = true;
			Singleton<LimitActFastModel>.Instance.DataUpdate(187);
			CheckCanShow();

		}



		private void ShowList()
		{
			sv_._Reset_();
			SysCrontabActivity vo = BaseDataMgr.instance.GetDataById<SysCrontabActivity>(ActivitysId);
			if (vo != null) cacheDta = StringUtils.GetStringToInt(vo.rewards);
			// One cell is cloned from temp_ per reward id, and OnItemShow fills each cell;
			// OnShowOver runs once the row is built.
			grid_.gameObject
					.BuildGFLoader(temp_,
								   cacheDta != null ? cacheDta.Length : 0,
								   0,
								   1,
								   OnItemShow,
								   OnShowOver)
					.Boot(false);
		}
		private void OnItemShow(GameObject go, int index, int fristIndex, bool resposition)
		{
			if (resposition)
				grid_.Reposition();
			ItemContainer ic = go.AddMissingComponent<ItemContainer>();
			ic.initContainer();
			// Cells past the end of the reward array are hidden rather than left empty.
			if (cacheDta != null && cacheDta.Length > index)
			{
				ic.setGoods((uint)cacheDta[index]);
				ic.updateGoodsSprite();
			}
			else
				go.SetActive_EX(false);
		}
		private void OnShowOver()
		{
			if (cacheDta != null)
			{
				UIPanel panel = sv_.GetComponent<UIPanel>();
				// The row width is the reward count times the cell width. When it exceeds the clip
				// width, the list moves right by half the overflow. For example, 6 rewards at
				// width 100 in a 400-wide clip gives 600, an overflow of 200, and a move of 100.
				float lenght = (cacheDta.Length * grid_.cellWidth);
				if (lenght > panel.finalClipRegion.z)
				{
					Vector3 move = Vector3.right * (lenght - (panel.finalClipRegion.z)) * 0.5f;
					sv_._MoveTo(move, 8);
				}
			}
		}
	}
}
