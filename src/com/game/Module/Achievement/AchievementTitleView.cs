/*
 * Shows the title browser inside the achievement window: a left column of category toggles, a
 * scrolling list of title rows for the chosen category, and a detail panel for the selected title.
 * A category click or the owned-only checkbox rebuilds the list with reset, which selects the
 * first visible row. That row calls UpdateCurTitle, which fills the detail panel and sets
 * ExpireTime, and Update then counts ExpireTime down against server time each frame. When RoleMode
 * reports a title list change, the list is rebuilt without reset, so the current selection and
 * scroll position stay, and the detail panel is redrawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.utils;
using com.game.module.fight;
using com.game.Public.Message;
using Com.Game;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.data;
using com.game;
using com.game.Public.Confirm;
using Com.Game.Module.Lottery;
using com.game.module.SystemData;
using com.game.Public.Rules;

namespace com.game.module.Achievement
{
	class AchievementTitleView : BaseView<AchievementTitleView>
	{
		/// <summary>
		/// These values are compared with SysTitleVo.res_type in TitleItem, where only rank turns
		/// on the row effect.
		/// </summary>
		public enum SubViewType
		{
			rank = 3,//等级（序号）	
			timeLimit = 4,//限时	
			consume = 7,//充值
		}

		int CurTitleType = 0;
		SysTitleVo curTitleVo;
		/// <summary>
		/// Category whose list is limited to owned titles; when nothing is owned, the hideRight
		/// placeholder replaces the right panel.
		/// </summary>
		int HideType = 99;
		/// <summary>
		/// Server timestamp at which the selected owned title expires; 0 stops the countdown in
		/// Update.
		/// </summary>
		uint ExpireTime = 0;

		/// <summary>
		/// World position of the rightbg2 marker; TitleItem.FixedUpdate compares each row's height
		/// with its Y.
		/// </summary>
		public Vector3 containerPos;
		GameObject itemModel;
		GameObject right;
		GameObject hideRight;

		UIScrollView scrollView;
		UIGrid grid;
		UIToggle checkBox;
		Button btnOk;
		UILabel getLabel;
		UILabel timeLabel;
		UILabel descLabel;

		/// <summary>
		/// True when any record in the title table has the given type; Init uses it to hide
		/// category toggles that would have no rows.
		/// </summary>
		private bool ContainType(int type, List<SysTitleVo> list)
		{
			list = BaseDataMgr .instance.GetDataListByType<SysTitleVo>();
			foreach (SysTitleVo vo in list)
			{
				if (vo.type == type)
				{
					return true;
				}
			}

			return false;

		}

		public override bool IsLazyUI { get { return true; } }

		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		public override int panelID
		{
			get { return 66; }
		}
		public override bool IsFullUI { get { return false; } }

		protected override void Init()
		{
			right = FindChild("right");
			hideRight = FindChild("hideRight");
			itemModel = right.FindChild("subType/grid/0");
			scrollView = right.FindInChild<UIScrollView>("subType");
			grid = right.FindInChild<UIGrid>("subType/grid");

			Transform tf = FindChild("left/grid").transform;
			int count = tf.childCount;
			List<SysTitleVo> list = BaseDataMgr .instance.GetDataListByType<SysTitleVo>();
			// Each toggle's name must parse as an integer title type, or int.Parse throws; the
			// same number becomes CurTitleType when the toggle is switched on.
			for (int i = 0; i < count; i++)
			{
				UIToggle t = tf.GetChild(i).gameObject.FindInChild<UIToggle>(null);
				t.onStateChange = OnStateChange;
				t.SetActive(ContainType(int.Parse(t.name), list));
			}

			checkBox = FindInChild<UIToggle>("tog");
			checkBox.onStateChange = OnCheck;

			getLabel = right.FindInChild<UILabel>("right/get/label");
			timeLabel = right.FindInChild<UILabel>("right/time/label");
			descLabel = right.FindInChild<UILabel>("right/desc/label");

			btnOk = right.FindInChild<Button>("right/btn_ok");
			Button btnRule = right.FindInChild<Button>("right/btn_rule");

			btnOk.onClick = OnOk;
			btnRule.onClick = OnRule;

			containerPos = right.FindChild("rightbg2").transform.position;
		}

		void OnCheck(bool state)
		{
			UpdateTitleList(true);
		}

		void OnStateChange(bool state)
		{
			if (state == false)//只处理状态为true的情况
			{
				return;
			}
			// All category toggles share this handler, so UIToggle.current tells which one raised
			// the event.
			UIToggle tog = UIToggle.current;
			CurTitleType = int.Parse(tog.name);
			UpdateTitleList(true);
		}

		void UpdateTitleList(bool reset = true)
		{
			List<SysTitleVo> list = BaseDataMgr .instance.GetDataListByType<SysTitleVo>();
			//筛选
			list = list.FindAll(o =>
			{
				// Titles of another category, and titles switched off by GameConfig's
				// display-close list, are dropped first.
				if (o.type != CurTitleType || GameConfig.IsDisplayClose((uint)o.id, DisplayCloseType.Title))				{
					return false;
				}
				if (CurTitleType == HideType)//隐藏的筛选拥有的
				{
					return Singleton<RoleMode>.Instance.HaveTitle((uint)o.id);
				}
				return true;
			});

			// Example: CurTitleType 99 with no owned titles gives an empty list, so the
			// placeholder is shown instead of the right panel.
			bool hideState = CurTitleType == HideType && list.Count == 0;
			hideRight.SetActive(hideState);
			right.SetActive(!hideState);

			//生成或返回
			List<GameObject> goList = VoUtils.GetGameObjList(grid, itemModel, list.Count, reset);
			bool selectState = false;
			for (int i = 0; i < list.Count; i++)
			{
				TitleItem item = goList[i].AddMissingComponent<TitleItem>();
				// checkBox.value is the owned-only filter; the returned value says whether the row
				// ended up visible.
				bool state = item.UpdateData(list[i], checkBox.value, reset);
				if (reset && selectState == false && state == true)//重置第一个
				{
					item.Select(true);
					selectState = true;
				}
			}

			// Repositioning only on reset keeps the scroll position when a data update refreshes
			// the rows in place.
			if (reset)
			{
				grid.Reposition();
				scrollView.ResetPosition();
			}
		}

		public void UpdateCurTitle(SysTitleVo vo)
		{
			curTitleVo = vo;
			// attr is parsed into rows of integers, and VoUtils.GetAttr4 turns each row into a
			// name and value pair.
			int[][] attrs = StringUtils.GetArrayStringToInt2(curTitleVo.attr);
			GameObject itemModel = right.FindChild("right/prop/grid/0");
			UIGrid grid = right.FindInChild<UIGrid>("right/prop/grid");
			List<GameObject> goList = VoUtils.GetGameObjList(grid, itemModel, attrs.Length, true);
			for (int i = 0; i < attrs.Length; i++)
			{
				int[] arr = attrs[i];
				if (arr.Length < 1)//占位显示
				{
					goList[i].FindInChild<UILabel>("name").text = "无";
					goList[i].FindInChild<UILabel>("value").text = string.Empty;
					// The loop stops at the first empty row, so only that slot shows the
					// placeholder.
					break;
				}
				string key, value;
				VoUtils.GetAttr4(arr, out key, out value);
				goList[i].FindInChild<UILabel>("name").text = key;
				goList[i].FindInChild<UILabel>("value").text = value;
			}

			getLabel.text = vo.intro;
			descLabel.text = vo.desc;

			ExpireTime = 0;
			// Only owned titles enable the button; its label offers to take off the equipped title
			// or to wear another one.
			if (Singleton<RoleMode>.Instance.HaveTitle((uint)vo.id))
			{
				btnOk.isEnabled = true;
				ExpireTime = Singleton<RoleMode>.Instance.GetExpireTime((uint)vo.id);
				btnOk.label.text = Singleton<RoleMode>.Instance.IsCurTitle((uint)vo.id) ? "卸下" : "穿戴";
			}
			else
			{
				btnOk.label.text = "穿戴";
				btnOk.isEnabled = false;
			}
			// With no expiry, the label shows the title's fixed duration: last_time 0 means
			// permanent, -1 temporary, and any other value is formatted as days and hours. With an
			// expiry, the label is left blank for Update to fill.
			if (ExpireTime == 0)
			{
				timeLabel.text = vo.last_time == 0 ? "永久" : vo.last_time == -1 ? "临时" : com.game.utils.TimeUtil.GetTimeDdHh(vo.last_time);
			}
			else
			{
				timeLabel.text = string.Empty;
			}
		}

		public override void Update()
		{
			if (ExpireTime > 0)
			{
				// Example: ExpireTime 1000 and server time 940 leave 60 seconds to format. At 1000
				// or later the label reads expired, and ExpireTime is cleared so the check stops.
				int time = (int)ExpireTime - ServerTime.Instance.Timestamp;
				if (time <= 0)
				{
					ExpireTime = 0;
					timeLabel.text = "已过期";
				}
				else
				{
					timeLabel.text = String.Format("剩余{0}", com.game.utils.TimeUtil.GetTimeDdHhmm3(time));
				}
			}
		}

		void OnRule(GameObject obj)
		{
			RulesView.instance.ShowWindow(panelID);
		}

		/// <summary>
		/// Switches the selected title between equipped and not equipped; the button is enabled
		/// only for owned titles, and UpdateCurTitle sets curTitleVo at the same time.
		/// </summary>
		void OnOk(GameObject obj)
		{
			if (Singleton<RoleMode>.Instance.IsCurTitle((uint)curTitleVo.id))
			{
				Singleton<RoleMode>.Instance.PutOffTitle((uint)curTitleVo.id);
			}
			else
			{
				Singleton<RoleMode>.Instance.PutOnTitle((uint)curTitleVo.id);
			}
		}

		public override void RegisterUpdateHandler()
		{
			// Registration and removal must come in pairs. A new delegate for the same instance
			// method compares equal, so the -= in CancelUpdateHandler removes this one.
			Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(dataUpdated);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(dataUpdated);
		}

		private void dataUpdated(object sender, int code)
		{
			// Passing reset false keeps the current selection and scroll position. The detail
			// panel is then redrawn for the same title so that ownership and expiry are current.
			if (code == Singleton<RoleMode>.Instance.UPDATE_TITLE_LIST )
			{
				UpdateTitleList(false);
				if (curTitleVo != null)
				{
					UpdateCurTitle(curTitleVo);
				}
			}
		}

		protected override void HandleBeforeCloseView()
		{
			// Clearing ExpireTime stops Update from writing to the time label while the view is
			// closed.
			ExpireTime = 0;
			base.HandleBeforeCloseView();
		}

		protected override void HandleAfterOpenView()
		{
			// Asks RoleMode for the player's titles; rows are refreshed when RoleMode reports
			// UPDATE_TITLE_LIST to dataUpdated.
			Singleton<RoleMode>.Instance.RequestTitleList();
		}
	}
}
