/*
 * Shows a scrollable list of limited goods for the current openType, each row opening a detail
 * panel when its toggle is selected. Opening sets forceApply, hides the view behind WaitingView
 * and requests limit groups 1, 3 and 6 from MallMode. MallMode answers through the dataUpdated
 * event, and DataUpdated then redraws via updateView, UpdateViewByBuy, updateViewBySubType and
 * initGridItem. Rows reuse existing grid children, and the hidden template is cloned only when
 * more rows are needed. guideGoodsId keeps the selected goods across redraws, and itemcount
 * records the row that the scroll arrow moves to after a reset.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using com.game.vo;
using com.game.Public.Message;
using com.game.manager;
using System;
using Proto;
using static com.game.AppNet;
using com.game.Public.LocalVar;
using com.game.consts;
using com.game.Public.Confirm;
using Com.Game.Module;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.module.VIP;
using com.game.module.effect;
using com.game.utils;
using com.game.Public;
using com.game.module.main;
using com.game.module.Guide;
using com.game.module.SystemData;

namespace com.game.module.Mall
{
	internal class MallView : BaseView<MallView>
	{
		public UIScrollView scrollView;
		public UIGrid grid;
		public GameObject baseGridItem;
		public GameObject NoneObj;
		public GameObject vipGridItem;
		private int vipCount = 0;

		private UIArrowScrollMove ScrollArrow;

		/** 动态加载Item 垃圾代码*/
		private ItemAsynCreater itemCreat;
		/// <summary>
		/// This is true only for the first request after opening, because UpdateData clears it, so
		/// later refreshes request without forcing.
		/// </summary>
		private bool forceApply;
		private MallShopView.OpenType openType = MallShopView.OpenType.Gift;
		private Dictionary<uint, PCustomDataType.PLimitGoods> goods;
		/// <summary>
		/// SetVipItem fills these slots from the children item0 to item3.
		/// </summary>
		private ItemContainer[] items = new ItemContainer[4];
		private UIToggle togTemp;
		private delegate void UpdateTime();
		private UpdateTime updateTime;

		/// <summary>
		/// Zero means nothing is selected yet, which makes initGridItem select the first row.
		/// </summary>
		public uint guideGoodsId = 0;
		public int guideGoodsIdLeftSubType = -1;
		//判断其他会导致MallView刷新的逻辑是否走通 从而判断钻石商店是否弹出
		private int guideNum = 0;
		public override bool IsLazyUI { get { return true; } }
		//初始位置移动的itemnum
		private int itemcount = 0;
		protected override void Init()
		{
			scrollView = gameObject.FindInChild<UIScrollView>("scrollView");
			grid = gameObject.FindInChild<UIGrid>("scrollView/grid");
			baseGridItem = gameObject.FindChild("scrollView/1");
			vipGridItem = gameObject.FindChild("vip_scrollView/grid/0");
			baseGridItem.SetActive(false);
			NoneObj = gameObject.FindChild("none");
			itemCreat = grid.gameObject.AddMissingComponent<ItemAsynCreater>();
			// The arrow shares itemCreat, so every cloned row must also be added to
			// itemCreat.itemList.
			ScrollArrow = FindChild("ScrollArrow").AddMissingComponent<UIArrowScrollMove>().Init(scrollView.gameObject, itemCreat);

			//不开启自动显示食客
			ScrollArrow.autoHideBtn = false;
		}

		/// <summary>
		/// The type is stored before opening or refreshing, so both paths build the list for the
		/// new type.
		/// </summary>
		public void OpenViewForShop(MallShopView.OpenType openType)
		{
			this.openType = openType;
			if (!IsOpened)
			{
				OpenView();
			}
			else
			{
				UpdateData();
			}
		}

		private float nextTime =0;

		/// <summary>
		/// Lays out one VIP gift entry from limit group 3, using vipLevel as a 1-based index:
		/// vipLevel 2 reads list[1]. If the group is missing or too short, only the slots, the
		/// button state and the icon are set.
		/// </summary>
		private void SetVipItem(GameObject go, int vipLevel)
		{
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = go.FindChild("item" + i).AddMissingComponent<ItemContainer>().initContainer();
			}
			Button btn_get = go.FindInChild<Button>("btn_get");
			if (MeVo.instance.vip < vipLevel)
			{
				btn_get.isEnabled = false;
			}
			else
			{
				btn_get.isEnabled = true;
			}

			UISprite oldIcon = go.FindInChild<UISprite>("price/old_price/icon");
			UISprite curIcon = go.FindInChild<UISprite>("price/cur_price/icon");
			UISprite line = go.FindInChild<UISprite>("price/line");

			UISprite sprBig = go.FindInChild<UISprite>("itemBig");
			UILabel labBig = go.FindInChild<UILabel>("itemBig/itemBig_Label");

			UILabel labOldValue = go.FindInChild<UILabel>("price/old_price");
			UILabel labOldText = go.FindInChild<UILabel>("price/old_price/title");
			UILabel labCurValue = go.FindInChild<UILabel>("price/cur_price");

			UISprite btnBuy = go.FindInChild<UISprite>("buy");

			UILabel desc = go.FindInChild<UILabel>("desc");

			UISprite icon = go.FindInChild<UISprite>("itemBig/Sprite");
			icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			icon.spriteName = "600007";
			bool canPay = false;
			bool canVip = false;
			if (MallMode.instance.limit.ContainsKey(3))
			{
				List<PCustomDataType.PLimitGoods> list = MallMode.instance.getPlimitgoods(3);
				if (list.Count >= vipLevel)
				{
					PCustomDataType.PLimitGoods plGoods = list[vipLevel - 1];
					desc.SetActive(true);
					desc.text = plGoods.describe;
					labBig.text = plGoods.name;
					canVip = MeVo.instance.vip >= plGoods.vipLimit;
					// Purchase is possible only when count is 0 and sum is nonzero.
					canPay = plGoods.count == 0 && plGoods.sum != 0;
					// Conditions are checked again at click time: the VIP level must still be high
					// enough, and a VIPModel exp of 0 blocks the purchase. Only then is one unit
					// of this goods bought from group 3.
					btn_get.onClick = (obj) =>
					{
						if (MeVo.instance.vip < plGoods.vipLimit)
						{
							MessageManager.ShowError(LanguageManager.GetWord("MallVipView_300"));
							return;
						}

						if (Singleton<VIPModel>.Instance.exp == 0)
						{
							MessageManager.ShowError("体验VIP不能购买礼包");
							return;
						}
						MallMode.instance.ApplyBuyGoods(3, plGoods.id, 1);
					};

					for (int i = 0; i < plGoods.items.Count; i++)
					{
						ItemContainer ic = items[i];
						PCustomDataType.PGoodsSimple g = plGoods.items[i];
						uint goodsId = g.id;
						uint count = g.count;
						ic.setGoods(goodsId, 0, true);
						ic.setItemCount(count);
						ic.updateGoodsSprite();
						ic.gameObject.SetActive(true);
					}
					string curType = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)plGoods.moneyType);
					curIcon.spriteName = oldIcon.spriteName = curType;
					curIcon.MakePixelPerfect();
					oldIcon.MakePixelPerfect();
					// A value of 0 means no discount, so only the price is shown, under the
					// MallVipView_100 text, with the strike line hidden. Otherwise value is shown
					// as the old price, price as the current one, and the line is visible.
					if (plGoods.value == 0)
					{
						labCurValue.SetActive(false);
						labOldText.text = LanguageManager.GetWord("MallVipView_100");
						labOldValue.text = plGoods.price.ToString();
						line.SetActive(false);
					}
					else
					{
						labCurValue.SetActive(true);
						labOldText.text = LanguageManager.GetWord("MallVipView_200");
						labOldValue.text = plGoods.value.ToString();
						labCurValue.text = plGoods.price.ToString();
						line.SetActive(true);
					}
				}
			}

			btn_get.SetActive(true);
			// When both VIP and purchase are allowed and exp is nonzero, the whole entry is
			// hidden. If either is missing, only the buy sprite is hidden.
			if (canVip && canPay)
			{
				if (Singleton<VIPModel>.Instance.exp != 0)
				{
					go.SetActive(false);
				}
			}
			else
			{
				btnBuy.SetActive(false);
			}
		}

		private void UpdateData()
		{
			scrollView.gameObject.SetActive(true);
			// Results arrive asynchronously through DataUpdated with UPDATE_LIMIT_INFO. The
			// updateView call below draws whatever data is already cached.
			MallMode.instance.ApplyLimitInfo(1, forceApply);
			MallMode.instance.ApplyLimitInfo(3, forceApply);
			MallMode.instance.ApplyLimitInfo(6, forceApply);
			forceApply = false;
			updateView();
		}

		protected override void HandleAfterOpenView()
		{
			// forceApply must be set before UpdateData reads it. The view stays hidden behind
			// WaitingView until the limit-info update re-enables it.
			forceApply = true;
			if (openType == MallShopView.OpenType.Default)
				openType = MallShopView.OpenType.Gift;
			gameObject.SetActive(false);
			Singleton<WaitingView>.Instance.OpenView();
			UpdateData();
		}

		protected override void HandleBeforeCloseView()
		{
			// Restores the gold display and closes the detail panel that the list may have opened.
			Singleton<MoneyView>.Instance.ShowGold();
			Singleton<MallPuyView>.Instance.CloseView();
		}

		public override void RegisterUpdateHandler()
		{
			// Pairs with CancelUpdateHandler, so the view only reacts to MallMode while
			// registered.
			MallMode.instance.dataUpdated += DataUpdated;
		}


		public override void CancelUpdateHandler()
		{
			MallMode.instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated(object sender, int code)
		{
			// Limit info always re-enables the view and closes WaitingView, even for BindDiamond,
			// which then skips the redraw. Buy updates are skipped for BindDiamond, and goods-info
			// updates redraw without resetting the scroll.
			if (code == MallMode.instance.UPDATE_LIMIT_INFO)
			{
				gameObject.SetActive(true);
				Singleton<WaitingView>.Instance.CloseView();
				if (openType == MallShopView.OpenType.BindDiamond)
					return;

				updateView();
			}
			else if (code == MallMode.instance.UPDATE_BUY_INFO)
			{
				if (openType == MallShopView.OpenType.BindDiamond)
					return;

				UpdateViewByBuy();
			}
			else if (code == MallMode.instance.UPDATE_GOODSINFO)
			{
				updateView(false);
			}
		}

		/// <summary>
		/// 更新数据
		/// </summary>
		public void updateView(bool isreset = true)
		{
			// Both are cleared here because updateViewBySubType repopulates them on every redraw.
			guideButton = null;
			updateTime = null;

			// With no limit data for this type, the list is hidden and the detail panel closed.
			if (!MallMode.instance.limit.ContainsKey((byte)openType))
			{
				scrollView.gameObject.SetActive(false);
				Singleton<MallPuyView>.Instance.CloseView();
				return;
			}
			UpdateViewByBuy();
			// The scroll only moves on reset, using the itemcount that initGridItem set during
			// this redraw.
			if (isreset) ScrollArrow.AutoMoveAppointedPosionY2(itemcount);
		}

        public void UpdateViewByBuy()
        {
            // When MallShopView has registered a callback, the callback runs and the selection is
            // taken from MallPuyView's goods. guideGoodsIdLeftSubType is set only while it is
            // still -1.
            if (Singleton<MallShopView>.Instance.openShopViewcallback != null)
            {
				Singleton<MallShopView>.Instance.openShopViewcallback();
                guideGoodsId = Singleton<MallPuyView>.Instance.plGoods.id;
				if (guideGoodsIdLeftSubType == -1) guideGoodsIdLeftSubType = (int)Singleton<MallPuyView>.Instance.plGoods.id;
            }
            // The goods are filtered by openType and MallMode.subType.
            List<PCustomDataType.PLimitGoods> goods = MallMode.instance.getListPlimitgoods((byte)openType, MallMode.instance.subType);
            updateViewBySubType(goods);
        }
		public void updateViewBySubType( List<PCustomDataType.PLimitGoods> goods)
		{
			guideButton = null;
			updateTime = null;
			int goodsCount = goods.Count;
			if (goodsCount > 0)
			{
				scrollView.gameObject.SetActive(true);
				NoneObj.SetActive(false);
			}
			else
			{
				scrollView.gameObject.SetActive(false);
				Singleton<MallPuyView>.Instance.CloseView();
				return;
			}
			// The loop runs to the larger of the child count and the goods count. For example, 3
			// children and 5 goods clone 2 rows, and 5 children and 3 goods hide the last 2.
			for (int i = 0; i < grid.transform.childCount || i < goodsCount; i++)
			{
				GameObject go = null;
				if (i < grid.transform.childCount)
				{
					go = grid.transform.GetChild(i).gameObject;
				}
				else
				{
					go = GameObject.Instantiate(baseGridItem);
					go.transform.parent = grid.transform;
					go.transform.localPosition = Vector3.zero;
					go.transform.localScale = Vector3.one;
					itemCreat.itemList.Add(go);
				}

				//刷新数据或隐藏
				if (i < goodsCount)
				{
					initGridItem(go, goods[i],i);
					//钻石商店的引导部分 同用method  但部分不应被使用
					if (goods[i].id == 60 && guideNum != 0)
					{
						guideButton = go.GetComponent<Button>();
					}
				}
				else
				{
					go.SetActive(false);
				}
			}
			grid.Reposition();
            if (!GuideScriptManager.Instance.GetGuideFlag(41))
            {
                if (guideNum != 0)
                {
                    GuideScriptManager.Instance.SetGuideFlag(41, true);
                }
            }
            guideNum ++;
			// The previously selected toggle is reselected if its row is still active; otherwise
			// the first grid child is selected.
			if (togTemp != null && togTemp.gameObject.activeSelf)
			{
				togTemp.ForceSetValueTrue();
			}
			else
			{
				GameObject go = grid.transform.GetChild(0).gameObject;
				
				if (go)
				{
					go.FindInChild<UIToggle>(null).ForceSetValueTrue();

				}
			}
		}

		public override void Update()
		{
			// updateTime runs at most once per second, while the detail count refreshes every
			// frame.
			if (Time.time > nextTime)
			{
				if (updateTime != null)
				{
					updateTime();
				}
				nextTime = Time.time + 1;
			}

			Singleton<MallPuyView>.Instance.UpdateNum();
		}

		/// <summary>
		/// Fills one row from the first reward item's icon, count and bind state, then sets the
		/// badge, effect, price, name, visibility and selection.
		/// </summary>
		private void initGridItem(GameObject item, PCustomDataType.PLimitGoods plGoods, int index)
		{
			item.SetActive(true);
			item.name = plGoods.id.ToString();
			Boolean canBuy = MeVo.instance.vip >= plGoods.vipLimit;
			ItemContainer ic = item.FindChild("item").GetComponent<ItemContainer>();
			if (ic == null)
			{
				ic = item.FindChild("item").AddComponent<ItemContainer>().initContainer();
			}
			ic.setGoods(plGoods.items[0].id, 0, false);
			ic.setItemCount(plGoods.items[0].count);
			ic.SetBind(plGoods.items[0].bind);
			ic.updateGoodsSprite();

			UISprite jb = item.FindInChild<UISprite>("jb");
			jb.SetActive(plGoods.tag != 0);
			// Sale type 3 with count 0 shows the mall_39 badge and a half-transparent icon.
			// Otherwise the badge is "mall_" plus the tag and is shown only when the tag is
			// nonzero.
			if (plGoods.saleType == 3 && plGoods.count == 0)
			{
				jb.spriteName = "mall_39";
				jb.MakePixelPerfect();
				jb.transform.localPosition = new Vector3(-111, 20, 0) * 1.5f;
				ic.spriteIcon.alpha = 0.5f;
				jb.SetActive(true);
			}
			else
			{
				jb.spriteName = "mall_" + plGoods.tag;
				jb.MakePixelPerfect();
				jb.transform.localPosition = new Vector3(-114, 15, 0) * 1.5f;
				ic.spriteIcon.alpha = 1f;
			}

			BoxCollider bc = ic.GetComponent<BoxCollider>();
			if (bc != null)
			{
				bc.enabled = false;
			}

			// The old effect is renamed before Destroy because Unity destroys objects at the end
			// of the frame. Without the rename, later FindChild("effect") lookups would still find
			// it.
			GameObject effect = ic.gameObject.FindChild("effect");
			if (effect != null)
			{
				effect.name = "_effect";
				GameObject.Destroy(effect);
				effect = null;
			}
			if (plGoods.effect > 0)
			{
				string url = UrlUtils.GetUIEffectUrl(plGoods.effect.ToString());
				// Loading is asynchronous, so the callback checks whether ic still exists. It also
				// removes any effect added in the meantime, which keeps one effect per item.
				AssetManager.Instance.LoadAsset <UnityEngine.GameObject >(url, (UnityEngine.GameObject prefab) =>
				{
					if (ic == null)
					{
						return;
					}
					effect = ic.gameObject.FindChild("effect");
					if (effect != null)
					{
						effect.name = "_effect";
						GameObject.Destroy(effect);
						effect = null;
					}
					if (prefab != null)
					{
						GameObject bj = GameObject.Instantiate(prefab);
						CommonEffectControler.DoGameObject(bj, url);
						bj.SetActive(false);
						bj.name = "effect";
						Vector3 scale = bj.transform.localScale;
						bj.transform.parent = ic.transform;
						bj.transform.localPosition = Vector3.zero;
						bj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
						bj.transform.localEulerAngles = Vector3.zero;
						bj.SetActive(true);
					}
				});
			}
			else
			{
				effect = ic.gameObject.FindChild("effect");
				if (effect != null)
				{
					GameObject.Destroy(effect);
					effect = null;
				}
			}
			UILabel name = item.FindInChild<UILabel>("name");

			UISprite currType = item.FindInChild<UISprite>("cur");
			currType.SetItemIcon(VoUtils.GetMoneyIcon(plGoods.moneyType));
			currType.MakePixelPerfect();
			currType.transform.localScale = 0.5f * Vector3.one;

			UILabel value = item.FindInChild<UILabel>("price");
			value.text = plGoods.price.ToString();
			// A name containing '|' after its first character is split and indexed by job minus
			// one: "A|B|C" with job 2 shows "B".
			if (plGoods.name.IndexOf('|') > 0)
			{
				string[] names = plGoods.name.Split('|');
				name.text = names[MeVo.instance.job - 1];
			}
			else
			{
				name.text = plGoods.name;
			}
			name.color = new Color(0.7647059f, 0.33333334f, 0.047058824f);

			// With a start time set, the row is visible only while the server timestamp lies
			// between startTime and endTime inclusive.
			if (plGoods.startTime > 0)
			{
				if (plGoods.startTime <= ServerTime.Instance.Timestamp && plGoods.endTime >= ServerTime.Instance.Timestamp)
				{
					item.SetActive(true);
				}
				else
				{
					item.SetActive(false);
				}
			}
			else
			{
				item.SetActive(true);
			}
			item.FindInChild<UIToggle>(null).onStateChange = OnStateChange;
            // Rows are counted in pairs, so itemcount is (index+1)/2 rounded up: index 0 gives 1,
            // index 3 gives 2 and index 4 gives 3. If nothing is selected yet, the first row gets
            // itemcount 1.
            if (index == 0 && guideGoodsId == 0)
            {
                itemcount = 1;
                guideGoodsId = plGoods.id;
                item.FindInChild<UIToggle>(null).ForceSetValueTrue();
            }
            else if (guideGoodsId == plGoods.id)
            {
                if ((index + 1) % 2 == 1)
                {
                    itemcount = (index + 1) / 2 + 1;
                }
                else
                {
                    itemcount = (index + 1) / 2;
                }
                item.FindInChild<UIToggle>(null).ForceSetValueTrue();
            }
            else
            {
                 item.FindInChild<UIToggle>(null).value = false;
            }

		}

		/// <summary>
		/// Only turning a toggle on is handled. The goods id is parsed back from the row name that
		/// initGridItem set, and the detail panel opens for it, or closes if MallMode.listPGoods
		/// lacks that id.
		/// </summary>
		private void OnStateChange(bool state)
		{
			if (state)
			{
				togTemp = UIToggle.current;
				string id = UIToggle.current.gameObject.name;
				PCustomDataType.PLimitGoods plGoods = MallMode.instance.listPGoods.Find((PCustomDataType.PLimitGoods o) =>
				{
					return o.id == uint.Parse(id);
				});
				if (plGoods != null)
				{
					guideGoodsId = plGoods.id;
					Singleton<MallPuyView>.Instance.OpenView(plGoods, (byte)openType);
				}
				else
				{
					Singleton<MallPuyView>.Instance.CloseView();
				}
			}
		}

		/// <summary>
		/// The detail panel is torn down together with this view when its singleton exists.
		/// </summary>
		public override void Destroy()
		{
			if (Singleton<MallPuyView>.Instance != null)
			{
				Singleton<MallPuyView>.Instance.destroy();
			}
		}
	}

}
