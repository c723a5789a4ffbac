/*
 * Popup that shows a role's name and head icon above a row of reward items. Goods are queued into
 * needLoadItemDataList by the add methods; addComplete starts a countdown of about 6 s and opens
 * the view, unless a treasure view is already open. HandleAfterOpenView sorts the queue by color,
 * fills one slot per item and lays the slots out centred, with optional tweens. Closing runs the
 * guide callback, empties the queue and clears needOpenView, so the next OpenView refuses until
 * goods are added again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using PCustomDataType;
using com.game.consts;
using com.u3d.bases.display.character;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.effect;
using com.game.module.map;
using com.game.sound;
using com.game.utils;
using Com.Game.Module.Copy;
using com.game.Public.Confirm;
using com.game.module.GetTrumpEffectView;
using Com.Game.Module.Story;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.utils;

namespace Com.Game.Module.CommonNewItemsAlert
{
	public class AssistWinReward : BaseView<AssistWinReward>
	{
		public override string url { get { return "UI/CommonNewItemsAlert/AssistWinReward.assetbundle"; } }

		public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

		public override ShowTweenType isShowTween { get { return ShowTweenType.SCALE; } }
		public override bool isDestroy { get { return true; } }

		private UIPanel panel;
		private List<ItemContainer> itemContainerList = new List<ItemContainer>();
		private List<PGoodsSimple> tempItemDataList = new List<PGoodsSimple>();

		private List<PKvt> needLoadItemDataList = new List<PKvt>();

		private bool _hasTrumpItem;

		private int autoCloseS = 5;
		private int closeTime;

		vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();
		private System.Action guideCallBack;
		// 是否有宝物要提示
		public bool ShowAfterTrumpEffect { private set; get; }
		private UILabel lab_rolename;
		private UISprite headIcon;

		private UIScrollView scrollView;
		private UIPanel scrollViewPanel;
		private UILabel lab_downTime;
		private UIGrid reward_grid;
		private bool showAnim;

		protected override void Init()
		{
			lab_downTime = this.FindInChild<UILabel>("time");
			scrollView = this.FindInChild<UIScrollView>("panel");
			scrollViewPanel = this.FindInChild<UIPanel>("panel");
			panel = gameObject.GetComponent<UIPanel>();
			reward_grid = this.FindInChild<UIGrid>("panel/grid");
			lab_rolename = this.FindInChild<UILabel>("ui/assist/name");
			headIcon = this.FindInChild<UISprite>("ui/head/icon");
			// Clicking the mask closes the view and runs updateCallback once, then clears it.
			this.FindInChild<UIWidgetContainer>("mask").onClick = (GameObject go) =>
			{
		    	this.CloseView();
				if (updateCallback != null) {
					updateCallback();
					updateCallback = null;
				}
			};
		}

		public void AddGuideCallBack(System.Action callBack = null)
		{
			guideCallBack = callBack;
		}

		private List<uint> excludeList = new List<uint>();

		string roleName;
		string customIcon;
		byte job;
		byte sex;
		/// <summary>
		/// While the scene is changing, or when nothing was queued since the last close, the
		/// pending goods are dropped instead of opening.
		/// </summary>
		public override void OpenView()
		{
			if (Singleton<MapMode>.Instance.IsChangingScene || needOpenView == false)
			{
				resetGoods();
				return;
			}
			base.OpenView();
		}

		private void BgEffectCreatedCallback(GameObject obj)
		{
			if (!gameObject || !IsOpened)
			{
				return;
			}
			GameObject go = NGUITools.AddChild(gameObject, obj);
			com.game.module.effect.CommonEffectControler.DoGameObject(go, UrlUtils.GetUIEffectUrl("30017"));
			go.transform.localPosition = new Vector3(-12.5f, 115.7f);
			NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
		}

		/// <summary>
		/// Opens the base view first, then queues the rewards and calls addComplete, which opens
		/// again through the overridden OpenView.
		/// </summary>
		public void OpenAssistWinView(string roleName, byte job, byte sex, string customIcon, List<PKeyValue> reward)
		{
			this.roleName = roleName;
			this.job = job;
			this.sex = sex;
			this.customIcon = customIcon;

			base.OpenView();
			addPKeyValueList(reward);
			addComplete();
			// Replaces any callback set through AddGuideCallBack; it runs once in
			// HandleBeforeCloseView.
			guideCallBack = () =>
			{
				if (MapParser.Instance.IsDarkBoss)
				{
					Singleton<CopyMode>.Instance.ApplyQuitCopy();
				}
			};
		}

		/// <summary>
		/// The sort puts higher type (the goods color) first; the cast of the unsigned difference
		/// yields a negative int when a has the larger value. Slots beyond rewardCount are hidden.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			lab_downTime.text = 5 + "秒后自动关闭";
			NGUITools.SetLayer(FindChild("mask"), LayerMask.NameToLayer("Viewport"));

			panel.depth += 1000;
			scrollViewPanel.depth += 1000;

			ShowAfterTrumpEffect = false;

			lab_rolename.text = roleName;
			headIcon.SetHeadIcon(customIcon, job, sex);

			var rewardCount = needLoadItemDataList.Count;
			needLoadItemDataList.Sort((PKvt a, PKvt b) => (int)(b.type - a.type));
			List<GameObject> itemcontainer = VoUtils.GetGameObjList(reward_grid, rewardCount);
			itemContainerList.Clear();
			for (int i = 0; i < itemcontainer.Count; i++)
			{
				GameObject obj = itemcontainer[i].gameObject;
				ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(obj);
				item.initContainer();
				itemContainerList.Add(item);
			}
			for (int i = rewardCount; i < itemContainerList.Count; i++)
			{
				itemContainerList[i].SetActive(false);
			}
			for (int i = 0; i < rewardCount; i++)
			{
				itemContainerList[i].setGoods(needLoadItemDataList[i].key, 0);
				itemContainerList[i].updateGoodsSprite();
				itemContainerList[i].setItemCount(needLoadItemDataList[i].val);
				itemContainerList[i].gameObject.SetActive_EX(true);
				if(showAnim)
				{
					itemContainerList[i].gameObject.transform.localPosition = Vector3.up * 120;
					TweenPosition tpt = NGUITools.AddMissingComponent<TweenPosition>(itemContainerList[i].gameObject);
					TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(itemContainerList[i].gameObject);
					tpt.ResetToBeginning();
					ts.ResetToBeginning();

					itemContainerList[i].gameObject.transform.localScale = Vector3.zero;

					tpt.from = Vector3.up * 120;
					ts.from = Vector3.zero;
					ts.to = Vector3.one;
					if (rewardCount % 2 != 0)
					{
						// The integer division centres the middle slot at 0; 3 items tween to -64,
						// 0 and 64.
						tpt.to = Vector3.right * (i - (rewardCount / 2)) * 64;
					}
					else
					{
						tpt.to = Vector3.right * (i - (rewardCount / 2) + 0.5f) * 64;
					}
					ts.duration = tpt.duration = 0.1f;
					// The first item starts after 0.2 s and each later one 0.1 s after the
					// previous.
					ts.delay = tpt.delay = i * 0.1f + 0.2f;
					tpt.PlayForward();
					ts.PlayForward();
				}
				else
				{
					Vector3 v;
					// Up to 7 items are centred with 80-unit spacing (4 items at -120, -40, 40 and
					// 120); beyond that, items start at -240 and step right by 80.
					if(rewardCount <=7)
					{
						if (rewardCount % 2 != 0)
						{
							v = Vector3.right * (i - (rewardCount / 2)) * 80;
						}
						else
						{
							v = Vector3.right * (i - (rewardCount / 2) + 0.5f) * 80;
						}
					}
					else
					{
						v = Vector3.right * (i*80 - 240);
					}
					itemContainerList[i].transform.localPosition = v;
				}
			}
			SoundMgr.Instance.PlayUIAudio("3006", 0);
			gameObject.SetActive(false);
			gameObject.SetActive(true);
		}

		/// <summary>
		/// Cancels timers named ChangeTime and resets needOpenView, so OpenView needs freshly
		/// queued goods before it opens again.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			showAnim = false;
			if (guideCallBack != null)
			{
				guideCallBack();
				guideCallBack = null;
			}
			resetGoods();
			vp_Timer.CancelAll("ChangeTime");
			isAddEffet = false;
			needOpenView = false;
			if(Singleton<GoodsTipsView>.Instance.IsOpened)
			{
				Singleton<GoodsTipsView>.Instance.CloseView();
			}
		}

		public void resetGoods()
		{
			_hasTrumpItem = false;
			needLoadItemDataList.Clear();
		}

		private bool isAddEffet;
		private bool needOpenView;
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
		/// Any id not in the exclude list sets needOpenView; an id missing from the equip or item
		/// table throws, is logged and is left out of the queue.
		/// </summary>
		public void addOneGoods(uint tgoodsId, uint tcount, byte tbind)
		{
			if(IsInExcludeList(tgoodsId))
			{
				return;
			}

			needOpenView = true;


			try
			{
				// type holds the goods color from the equipment table for equipment and from the
				// item table otherwise; HandleAfterOpenView sorts on it.
				PKvt pkvt = new PKvt() { key = tgoodsId, val = tcount, type = (uint)(GoodsConst.IsEquip(tgoodsId) ? BaseDataMgr.instance.GetDataById<SysEquipVo>(tgoodsId).color : BaseDataMgr.instance.GetDataById<SysItemVo>(tgoodsId).color) };
				needLoadItemDataList.Add(pkvt);
			}
			catch (Exception)
			{
				GameUtils.PrintError("道具id不存在", tgoodsId);
			}
		}

		///检查是否在排除列表中
		private bool IsInExcludeList(uint goodsId)
		{
			return excludeList != null && excludeList.Contains(goodsId);
		}

		public void addAllGoods(uint[][] sv, byte tbind)
		{
			foreach (uint[] item in sv)
			{
				// No exclude check or error handling here.
				needOpenView = true;
				PKvt pkvt = new PKvt() { key = item[0], val = item[1], type = (uint)(GoodsConst.IsEquip(item[0]) ? BaseDataMgr.instance.GetDataById<SysEquipVo>(item[0]).color : BaseDataMgr.instance.GetDataById<SysItemVo>(item[0]).color) };
				needLoadItemDataList.Add(pkvt);
			}
		}

		/// <summary>
		/// Exclusions are cleared here, so AddExcludeId must come before the add calls of the same
		/// batch. If the trump flag or the treasure view is set, only ShowAfterTrumpEffect is set
		/// and the view is not opened here.
		/// </summary>
		public void addComplete(bool showAnim = false)
		{
			this.showAnim = showAnim;
			ClearExclude();
			autoCloseS = 6;
			closeTime = autoCloseS;
			if (autoCloseS > 0)
			{
				ChangeTime();
			}
			// 特殊道具做处理

			if (_hasTrumpItem || Singleton<CommonGetTreasureView>.Instance.IsOpened)
			{
				ShowAfterTrumpEffect = true;
				_hasTrumpItem = false;
			}
			else
			{
				OpenView();
			}
		}

		/// <summary>
		/// Reschedules itself every second until autoCloseS reaches 0, then closes once if
		/// closeTime is positive. Started from 6, the label reads 5 down to 0 and the close comes
		/// about 6 s after addComplete.
		/// </summary>
		private void ChangeTime()
		{
			if (autoCloseS > 0)
			{
				autoCloseS--;
				if (lab_downTime != null)
				{
					lab_downTime.text = autoCloseS + "秒后自动关闭";
				}
				vp_Timer.In(1, ChangeTime);
			}
			else if (closeTime > 0)
			{
				CloseView();
			}
		}
		/// <summary>
		/// 关闭界面的回调
		/// </summary>
		public System.Action CallBack;

		/// <summary>
		/// CallBack runs after the base close and is then cleared, so each assignment fires at most
		/// once.
		/// </summary>
		public override void CloseView()
		{
			base.CloseView();
			if (CallBack != null)
			{
				CallBack();
			}
			CallBack = null;
		}
		
		/// 加入一个物品，用于排除不需要显示的
		public void AddExcludeId(uint goodsId)
		{
			// Duplicate ids are ignored; an id stays excluded until the next addComplete clears
			// the list.
			if (excludeList == null)
			{
				excludeList = new List<uint>();
			}
			if (excludeList.Contains(goodsId) == false)
			{
				excludeList.Add(goodsId);
			}
		}

		public void ClearExclude()
		{
			if (excludeList != null)
			{
				excludeList.Clear();
			}
		}

		private uint[] GetGoods;
	}
}
