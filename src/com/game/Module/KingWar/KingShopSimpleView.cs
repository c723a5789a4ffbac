/*
 * Shows the king-war shop: a grid of goods from KingWarMode.items, the selected item's name and
 * description, a quantity picker and the medal balance. Selecting an item through ShopItemData
 * resets the quantity cap to that item's remaining count. The quantity changes through -/+ taps,
 * press-and-hold, or the shared KeyBoardView. Buying and refreshing are requests sent to
 * KingWarControl, and the panel updates when RoleMode or KingWarMode raise dataUpdated.
 */
using System.Collections.Generic;
using com.game.Public.Confirm;
using Com.Game.Module.KeyBoard;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.module.Store;
using com.game.vo;
using UnityEngine;
using MessageManager = com.game.Public.Message.MessageManager;

namespace Com.Game.Module.KingWar {
	// 场景ＵＩ
	public class KingShopSimpleView : SimpleView {
		private UIScrollView scrollview;
		private UIGrid grid;
		private PCustomDataType.PShopItem _ShopItemData;
		private UILabel ItemName;
		private UILabel itemDesc;
		private Button btn_buy;
		private UILabel BuyCount;
		private UILabel AllPrice;
		private UILabel money;
		private UILabel refreshTime;
		/// <summary>
		/// Shop rows keyed by item pos, so a purchase result (code 13) can update the right row's
		/// count.
		/// </summary>
		private Dictionary<uint, KingShopItem> ShopItems = new Dictionary<uint, KingShopItem>();

		private int curCanUseMaxCount = 999;
		private int _curBuyCount = 1;

		private bool statea;
		private bool stater;
		private float nextTime;

		private int CurBuyCount {
			get { return _curBuyCount; }
			// Values from 1 to the cap are accepted. Values above the cap are clamped to it: cap
			// 5, value 7 gives 5. Values below 1 with a positive cap are ignored, so decrementing
			// at 1 stays at 1. With cap 0, any value of 0 or less gives 0/0. The price is read
			// from ShopItemData, so an item must already be selected.
			set {
				if (value <= curCanUseMaxCount && value >= 1) {
					_curBuyCount = value;
					BuyCount.text = string.Format("{0}/{1}", _curBuyCount, curCanUseMaxCount);
					AllPrice.text = (_curBuyCount * ShopItemData.price).ToString();
				} else if (value > curCanUseMaxCount || curCanUseMaxCount == 0) {
					_curBuyCount = curCanUseMaxCount;
					BuyCount.text = string.Format("{0}/{1}", _curBuyCount, curCanUseMaxCount);
					AllPrice.text = (_curBuyCount * ShopItemData.price).ToString();
				}
			}
		}

		public PCustomDataType.PShopItem ShopItemData {
			get { return _ShopItemData; }
			set {
				_ShopItemData = value;
				// The item is stored before CurBuyCount is set because the count setter reads the
				// item's price.
				if (_ShopItemData != null) {
					curCanUseMaxCount = _ShopItemData.count;
					CurBuyCount = curCanUseMaxCount > 0 ? 1 : 0;
					UpdateSelectItem();
				}
			}
		}

		protected override void Init() {
			scrollview = FindInChild<UIScrollView>("mall/scrollView");
			grid = FindInChild<UIGrid>("mall/scrollView/grid");

			ItemName = FindInChild<UILabel>("itemInfo/name");
			itemDesc = FindInChild<UILabel>("itemInfo/Itemdesc");

			BuyCount = FindInChild<UILabel>("itemInfo/num/input");
			FindInChild<Button>("itemInfo/num/diban").onClick = openKeyBoard;
			AllPrice = FindInChild<UILabel>("itemInfo/need/value");
			money = FindInChild<UILabel>("itemInfo/money/value");
			FindInChild<UISprite>("itemInfo/money/icon").SetItemIcon(VoUtils.GetMoneyIcon(16));
			FindInChild<UISprite>("itemInfo/need/icon").SetItemIcon(VoUtils.GetMoneyIcon(16));

			refreshTime = FindInChild<UILabel>("itemInfo/time");

			FindInChild<Button>("itemInfo/num/btn_d").onClick = onDecreaseCount;
			FindInChild<Button>("itemInfo/num/btn_a").onClick = onIncreaseCount;

			FindInChild<Button>("itemInfo/num/btn_d").onPress = delegate(GameObject obja, bool isPress) { 
				ReductionNum(obja, isPress); 
			};

			FindInChild<Button>("itemInfo/num/btn_a").onPress = delegate(GameObject obja, bool isPress) { 
				AddNum(obja, isPress);
			};
			FindInChild<Button>("btn_buy").onClick = o => {
				// Sends 16, the item's pos and goods id, and the chosen quantity.
				if (ShopItemData.count > 0) {
					KingWarControl.Instance.Send_155_13(16, ShopItemData.pos, ShopItemData.goodsId, (byte) CurBuyCount);
				} else if (ShopItemData.count <= 0) {
					MessageManager.Show("商品已售罄");
				}
			};
			FindInChild<Button>("itemInfo/btn_refresh").onClick = o => {
				var vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(3415u);
				// The refresh price is indexed by how many refreshes have been made, clamped to
				// the last price. With three prices and time 5, the third price is shown.
				int time = KingWarMode.Instance.RefreshShopTime;
				if (time >= vo.diam.Length) {
					time = vo.diam.Length - 1;
				}
				var str = string.Format("是否消耗{0}{1}刷新商店？", vo.diam[time], VoUtils.GetMoneyName((uint)vo.money));
				ConfirmMgr.Instance.ShowCommonAlert(str, "OK_CANCEL", delegate {
					KingWarControl.Instance.Send_155_16(16);
				});
			};
		}

		public override void Show() {
			base.Show();
			UpdateInfo();
		}

		private void UpdateInfo() {
			money.text = MeVo.instance.medal.ToString();
			refreshTime.text = "下次刷新时间：" + StoreMode.Instance.GetNexRefreshTimeStr();
			// Every refresh wraps each row in a new KingShopItem, which replaces any entry with
			// the same pos.
			var list = VoUtils.GetGameObjList(grid, KingWarMode.Instance.items.Count);
			for (var i = 0; i < list.Count; i++) {
				var item = KingWarMode.Instance.items[i];
				KingShopItem kingShopItem = new KingShopItem();
				kingShopItem.InitItem(list[i]);
				kingShopItem.UpdateItem(item);
				if (!ShopItems.ContainsKey(item.pos)) {
					ShopItems.Add(item.pos, kingShopItem);
				} else {
					ShopItems[item.pos] = kingShopItem;
				}
			}
		}

		private void UpdateSelectItem() {
			if (ShopItemData != null) {
				var vo = BaseDataMgr.instance.GetDataById<SysItemVo>(ShopItemData.goodsId);
				ItemName.text = vo.name;
				itemDesc.text = vo.desc;
			} else {
				ItemName.text = string.Empty;
				itemDesc.text = string.Empty;
			}
		}

		private void openKeyBoard(GameObject obj) {
			// The pad is parented to the tapped quantity field, 100 units above it. Its callback
			// parses the reported text, which never exceeds 999, and the setter then clamps that
			// value to the cap.
			Singleton<KeyBoardView>.Instance.OpenView(CurBuyCount.ToString(), obj, new Vector3(0, 100, 0), UpdateKeyBoardNum);
		}

		private void UpdateKeyBoardNum(string str) {
			CurBuyCount = int.Parse(str);
		}

		private void onDecreaseCount(GameObject go) {
			CurBuyCount--;
		}

		private void onIncreaseCount(GameObject go) {
			CurBuyCount++;
		}

		#region 增加减少数量

		private void AddNum(GameObject obj, bool state) {
			if (state) {
				// Pressing arms a 0.5 second delay before auto-repeat starts; releasing clears the
				// flag.
				nextTime = Time.time + 0.5f;
			}
			statea = state;
		}

		private void ReductionNum(GameObject obj, bool state) {
			if (state) {
				nextTime = Time.time + 0.5f;
			}
			stater = state;
		}

		public void UpdateNum() {
			// Called every frame from Update. Once a held button passes the delay, the count steps
			// every 0.065 seconds. Both buttons share nextTime.
			if (stater) {
				if (Time.time > nextTime) {
					CurBuyCount--;
					nextTime = Time.time + 0.065f;
				}
			}
			if (statea) {
				if (Time.time > nextTime) {
					CurBuyCount++;
					nextTime = Time.time + 0.065f;
				}
			}
		}

		public void Update() {
			UpdateNum();
		}

		#endregion

		protected override void OnRegiest() {
			base.OnRegiest();
			RoleMode.Instance.dataUpdated += DataUpdate;
			KingWarMode.Instance.dataUpdated += DataUpdate;
		}

		protected override void OnRemove() {
			base.OnRemove();
			RoleMode.Instance.dataUpdated -= DataUpdate;
			KingWarMode.Instance.dataUpdated -= DataUpdate;
		}

		private void DataUpdate(object send, int code) {
			if (send == RoleMode.Instance) {
				// A fortune update refreshes the medal balance. Code 13 updates one row's
				// remaining count from KingWarMode.pos and count, and code 12 rebuilds the whole
				// grid.
				if (code == RoleMode.Instance.UPDATE_FORTUNE) {
					money.text = MeVo.instance.medal.ToString();
				}
			} else if (send == KingWarMode.Instance) {
				if (code == 13) {
					ShopItems[KingWarMode.Instance.pos].UpdateItemCount(KingWarMode.Instance.count);
				} else if (code == 12) {
					UpdateInfo();
				}
			}
		}
	}
}
