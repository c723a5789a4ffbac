using System;
using System.Collections.Generic;
using UnityEngine;
using PCustomDataType;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.map;
using com.game.module.GetTrumpEffectView;
using com.game.utils;

namespace Com.Game.Module.CommonNewItemsAlert
{
	/// <summary>
	/// The common "new items" popup. Callers queue the goods they were given (addOneGoods and the
	/// list forms), then call addComplete, which opens the popup with the queued goods sorted by
	/// colour, highest first, and a countdown that closes it after 6 s; a click on the mask
	/// closes it at once. While a treasure effect plays, the popup waits: ShowAfterTrumpEffect
	/// tells the treasure view to open it afterwards. CallBack runs once when the popup closes.
	/// </summary>
	public class CommonNewItemsAlertView : BaseView<CommonNewItemsAlertView>
	{
		public override string url { get { return "UI/CommonNewItemsAlert/CommonNewItemsAlertView.assetbundle"; } }

		public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

		public override ShowTweenType isShowTween { get { return ShowTweenType.SCALE; } }

		public override bool isDestroy { get { return true; } }

		private List<ItemContainer> itemContainerList = new List<ItemContainer>();
		private List<PKvt> needLoadItemDataList = new List<PKvt>();

		private bool needOpenView;
		private int autoCloseS;
		private vp_Timer.Handle countDownHandle = new vp_Timer.Handle();
		private string tips = string.Empty;

		// 是否有宝物要提示
		public bool ShowAfterTrumpEffect { private set; get; }

		/// <summary>
		/// 关闭界面的回调
		/// </summary>
		public System.Action CallBack;

		private UILabel lab_downTime;
		private UILabel lab_tips;
		private UIGrid reward_grid;

		protected override void Init()
		{
			lab_downTime = FindInChild<UILabel>("time");
			lab_tips = FindInChild<UILabel>("tips");
			reward_grid = FindInChild<UIGrid>("panel/grid");
			itemContainerList.Clear();
			FindInChild<UIWidgetContainer>("mask").onClick = (GameObject go) => CloseView();
		}

		/// <summary>
		/// With no queued goods, or during a scene change, the queue is dropped instead.
		/// </summary>
		public override void OpenView()
		{
			if (Singleton<MapMode>.Instance.IsChangingScene || !needOpenView)
			{
				resetGoods();
				return;
			}
			base.OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			ShowAfterTrumpEffect = false;
			lab_tips.text = tips;
			lab_downTime.text = autoCloseS + "秒后自动关闭";
			vp_Timer.In(1, ChangeTime, countDownHandle);

			int rewardCount = needLoadItemDataList.Count;
			needLoadItemDataList.Sort((PKvt a, PKvt b) => b.type.CompareTo(a.type));
			List<GameObject> itemcontainer = VoUtils.GetGameObjList(reward_grid, rewardCount);
			for (int i = itemContainerList.Count; i < itemcontainer.Count; i++)
			{
				ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(itemcontainer[i]);
				item.initContainer();
				itemContainerList.Add(item);
			}
			for (int i = 0; i < itemContainerList.Count; i++)
			{
				if (i < rewardCount)
				{
					itemContainerList[i].setGoods(needLoadItemDataList[i].key, 0);
					itemContainerList[i].updateGoodsSprite();
					itemContainerList[i].setItemCount(needLoadItemDataList[i].val);
					itemContainerList[i].gameObject.SetActive(true);
				}
				else
				{
					itemContainerList[i].gameObject.SetActive(false);
				}
			}
			reward_grid.Reposition();
		}

		protected override void HandleBeforeCloseView()
		{
			countDownHandle.Cancel();
			resetGoods();
			autoCloseS = 0;
			tips = string.Empty;
		}

		public override void CloseView()
		{
			base.CloseView();
			if (CallBack != null)
			{
				System.Action callBack = CallBack;
				CallBack = null;
				callBack();
			}
		}

		private void resetGoods()
		{
			needOpenView = false;
			needLoadItemDataList.Clear();
		}

		public void addPKeyValueList(List<PKeyValue> goods)
		{
			foreach (PKeyValue item in goods)
			{
				addOneGoods(item.key, item.val, 0);
			}
		}

		public void addPGoodsList(List<PGoodsSimple> goods)
		{
			foreach (PGoodsSimple item in goods)
			{
				addOneGoods(item.id, item.count, item.bind);
			}
		}

		/// <summary>
		/// Rows of [goods id, count] from the config.
		/// </summary>
		public void addAllGoods(uint[][] sv, byte tbind = 0)
		{
			foreach (uint[] item in sv)
			{
				addOneGoods(item[0], item[1], tbind);
			}
		}

		/// <summary>
		/// Queues one good. An id with no config row is logged and left out. isTrump and showAlone
		/// are accepted from the callers; every good is shown the same way here.
		/// </summary>
		public void addOneGoods(uint tgoodsId, uint tcount, byte tbind = 0, bool isTrump = false, bool showAlone = false)
		{
			uint color;
			if (GoodsConst.IsEquip(tgoodsId))
			{
				SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(tgoodsId);
				if (equipVo == null)
				{
					Assets.Scripts.com.game.utils.GameUtils.PrintError("道具id不存在", tgoodsId);
					return;
				}
				color = (uint)equipVo.color;
			}
			else
			{
				SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(tgoodsId);
				if (itemVo == null)
				{
					Assets.Scripts.com.game.utils.GameUtils.PrintError("道具id不存在", tgoodsId);
					return;
				}
				color = (uint)itemVo.color;
			}
			needOpenView = true;
			needLoadItemDataList.Add(new PKvt() { key = tgoodsId, val = tcount, type = color });
		}

		/// <summary>
		/// Ends a batch and opens the popup with it, or leaves it for the treasure view to open
		/// after its effect. tips is a line shown under the goods. showAnim and isLotto are
		/// accepted from the callers; the goods appear without an entry animation here.
		/// </summary>
		public void addComplete(bool showAnim = false, bool isLotto = false, string tips = "")
		{
			this.tips = tips ?? string.Empty;
			autoCloseS = 6;
			if (Singleton<CommonGetTreasureView>.Instance.IsOpened)
			{
				ShowAfterTrumpEffect = true;
			}
			else
			{
				OpenView();
			}
		}

		/// <summary>
		/// Counts down once a second and closes the popup at 0.
		/// </summary>
		private void ChangeTime()
		{
			if (!IsOpened)
			{
				return;
			}
			autoCloseS--;
			if (autoCloseS > 0)
			{
				lab_downTime.text = autoCloseS + "秒后自动关闭";
				vp_Timer.In(1, ChangeTime, countDownHandle);
			}
			else
			{
				CloseView();
			}
		}

		/// <summary>
		/// This popup keeps no excluded ids (no caller adds any), so there is nothing to clear.
		/// </summary>
		public void ClearExclude()
		{
		}
	}
}
