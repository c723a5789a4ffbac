/*
 * Pops up auction notices in two modes: a focus notice that shows one goods item with its name,
 * and a guild-auction notice that shows a fixed icon. Focus notices that arrive while the view is
 * already open wait in dicFocusItems. Closing, by button or when the 10-tick countdown in Update
 * runs out, shows the next waiting notice or closes the view once none remain. The go button opens
 * guide 458 with the focus id in focus mode, or guide 401 in auction mode and then advances like
 * close.
 */
using UnityEngine;

using com.game.module.test;
using com.game.data;
using System.Collections.Generic;
using com.game.manager;
using com.game.Public.Message;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Tips
{
	public class AuctionFocusTipsView : BaseView<AuctionFocusTipsView>
	{

		private UILabel title;
		private GameObject icon;

		private ItemContainer ic;
		private Button btnGo;//跳转按钮
		private UILabel txtGoodsName;

		private PCustomDataType.PGoods cureentGoods = null;
		/// <summary>
		/// Countdown in whole seconds, where a negative value disables auto-close. Focus notices
		/// start at 10; guild-auction notices use -1.
		/// </summary>
		private float closeTime = -1f;
		private float Timer;

		private bool IsFocus = false;	//是否是关注提醒
		private uint goodsId = 0;		//物品id
		private uint focusId = 0;		//关注id

		/// <summary>
		/// Waiting focus notices, keyed by focus id with the goods id as value. A focus id already
		/// waiting is not added again.
		/// </summary>
		private Dictionary<uint, uint> dicFocusItems = new Dictionary<uint, uint>();

		public AuctionFocusTipsView()
		{

		}
		public override string url
		{
			get
			{
				return "UI/Tips/AuctionFocusTipsView.assetbundle";
			}
		}
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.HighLayer;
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
			title = FindInChild<UILabel>("anchor/bg/title");
			icon = FindChild("anchor/icon");

			FindInChild<Button>("anchor/btn_close").onClick = OnCloseClick;

			ic = FindChild("anchor/item").AddMissingComponent<ItemContainer>().initContainer();
			btnGo = FindInChild<Button>("anchor/btn_go");
			txtGoodsName = FindInChild<UILabel>("anchor/name");

			btnGo.onClick = OnGoClick;
		}

		private void OnCloseClick(GameObject o)
		{
			if (dicFocusItems.Count > 0)
			{
				IsFocus = true;
				closeTime = 10f;

				// Takes the first entry in enumeration order and then removes it. Each waiting
				// notice is shown once, with the countdown restarted at 10.
				foreach (var item in dicFocusItems)
				{
					focusId = item.Key;
					goodsId = item.Value;
					break;
				}
				dicFocusItems.Remove(focusId);
				UpdateInfo();
			}
			else
			{
				CloseView();
			}
		}
		private void OnGoClick(GameObject go)
		{
			if (IsFocus)
			{
				UIGuideConst.openByUIGuideID2(458, focusId);
				CloseView();
			}
			else
			{
				UIGuideConst.openByUIGuideID2(401);
				// In guild-auction mode, going to the auction also advances to any waiting focus
				// notice, or closes.
				OnCloseClick(null);
			}
		}

		public void OpenAuctionFocusTips(uint goodsId, uint focusId)
		{
			if (IsOpened)
			{
				if (!dicFocusItems.ContainsKey(focusId))
					dicFocusItems.Add(focusId, goodsId);
			}
			else
			{
				IsFocus = true;
				closeTime = 10f;
				this.goodsId = goodsId;
				this.focusId = focusId;
				OpenView();
			}
        }

		public void OpenViewForGuildAuctionTips()
		{
			IsFocus = false;
			closeTime = -1f;
			OpenView();
		}

		private void UpdateInfo()
		{
			title.text = IsFocus ? "关注上架" : "家族拍卖";
			ic.SetActive(IsFocus);
			icon.SetActive(!IsFocus);

			if (IsFocus)
			{
				ic.setGoods(goodsId);
				ic.updateGoodsSprite();
				string goodsName = string.Empty;
				// The name is taken from the item table first, then the equipment table; an id in
				// neither leaves the label blank.
				var itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
				if (itemVo != null)
				{
					goodsName = itemVo.name;
				}
				else
				{
					var equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
					if (equipVo != null)
					{
						goodsName = equipVo.name;
					}
				}
				txtGoodsName.text = goodsName;
			}
			else
			{
				txtGoodsName.text = string.Empty;
			}
        }


		protected override void HandleAfterOpenView()
		{
			UpdateInfo();
		}

		public override void Update()
		{
			if (closeTime >= 0)
			{
				// Timer holds the time of the next tick, so closeTime drops by one about once per
				// second. Reaching exactly 0 runs the close handler. For example, a start value of
				// 10 advances or closes after about ten seconds.
				if (Timer - Time.time <= 0)
				{
					Timer = Time.time + 1f;
					closeTime--;

					if (closeTime == 0)
					{
						OnCloseClick(null);
                    }
				}
			}
		}
	}
}
