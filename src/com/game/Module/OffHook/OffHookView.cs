/*
 * Drives the main hang-up panel. The left side shows the remaining time as a label and a fill bar,
 * the held count of item 100242 with a button to use it, and a reward button that opens
 * OffHookTip. The right side shows the hang-up rate for the current VIP level and the next one,
 * and two item rows whose quantity selectors keep their state in closures. Two sub-panels, the
 * effect detail and the award preview, are shown and hidden with SetActive. OffHookMode and
 * GoodsMode update events refresh these parts, and opening the view refreshes them as well.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;
using com.game.data;
using com.game.Public.Message;
using com.game.module.Mall;
using com.game.utils;
using Com.Game.Module.Role;
using PCustomDataType;
using Assets.Scripts.com.game.module.Role.Goods;


namespace Com.Game.Module.OffHook
{
    public class OffHookView : BaseView<OffHookView>
    {
        private UILabel time;
        private UILabel exp;
        private UILabel level;
        private UILabel level2;
        private UILabel rate;
        private UILabel remainTime;
        private UILabel maxTimeLabel;
        private UILabel guajiNumLabel;
        private List<ItemContainer> items;
        private ItemContainer guajiItem;
        private Button btn_get;
        private Button add;
        private Button reduce;
        private Button btn_use;
        private Button btn_getReward;
        /// <summary>
        /// Quantity chosen for item 100242. UpdateGuajiItem sets both values from
        /// OffHookMode.GetMaxUseCount, and OnUseItem sends useItem.
        /// </summary>
        private int maxUse = 1;
        private int useItem = 1;
        private GameObject m_useHHHD;
        private UISprite expProgress;
        private UISprite spr_item;
        private GameObject AwardPreview;
        private GameObject EffectDetail;

        public override string url { get { return "UI/OffHook/OffHookView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool IsShowMoney { get { return true; } }
        public override ViewType viewType { get { return ViewType.CityView; } }
        public override bool isDestroy { get { return true; } }

        protected override void Init()
        {
            btn_getReward = FindInChild<Button>("left/btn_getReward");
            btn_getReward.onClick = GetOnClick;

            FindInChild<Button>("btn_close").onClick = (o) => 
            {
                CloseView();
            };

			expProgress = FindInChild<UISprite>("left/expBg/exp");

            remainTime = FindInChild<UILabel>("left/time");
			guajiNumLabel = FindInChild<UILabel>("left/use_count/Label");
			spr_item = FindInChild<UISprite>("left/use_count/icon");
			// The icon of item 100242 is set once here; only its count label changes later.
			SysItemVo vo1 = BaseDataMgr.instance.getGoodsVo(100242u);
			spr_item.SetItemIcon(vo1.icon);
			FindInChild<Button>("left/btn_detail").onClick = (o) =>
            {
				OpenEffectDetail();
            };
			FindInChild<Button>("left/btn_search").onClick = (o) =>
			{
				OpenAwardPreview();
			};

			btn_use = FindInChild<Button>("left/btn_use");
			btn_use.onClick = OnUseItem;
			// This marker under the use button is toggled by UpdateTips from
			// OffHookMode.ChectTipsHOOKItme.
			m_useHHHD = btn_use.FindChild ("hhhd");

			// Each sub-panel's own close button hides only that panel.
			EffectDetail = FindChild ("EffectDetail");
			NGUITools.FindInChild<Button> (EffectDetail, "btn_close").onClick = (o) => 
			{
				CloseEffectDetail();
			};
			AwardPreview = FindChild ("AwardPreview");
			NGUITools.FindInChild<Button> (AwardPreview, "btn_close").onClick = (o) => 
			{
				CloseAwardPreview();
			};
        }

        private void GetOnClick(GameObject go)
        {
            // An empty or missing reward list shows a normal message instead of opening the reward
            // popup.
            if (Singleton<OffHookMode>.Instance.info == null || Singleton<OffHookMode>.Instance.info.goods.Count == 0)
            {
                MessageManager.Show("暂无离线奖励可以领取", MessageManager.ShowType.NORMAL);
                return;
            }
            Singleton<OffHookTip>.Instance.OpenView();
        }

		private void UpdateTips()
		{
			m_useHHHD.gameObject.SetActive(Singleton<OffHookMode>.Instance.ChectTipsHOOKItme());
		}

		private void OpenExpAddWin()
		{
			int vip = MeVo.instance.vip;
			// Rates come from the VIP privilege table with key 13 for the current VIP level and
			// the next one; when no row exists for the next level, its widgets are hidden.
			SysVipDroitVo vo1 = BaseDataMgr.instance.GetGrowFreeTime (MeVo.instance.vip, 13u);;
			SysVipDroitVo vo2 = BaseDataMgr.instance.GetGrowFreeTime (MeVo.instance.vip + 1u, 13u);;
			UISprite vip_spr1 = FindInChild<UISprite> ("right/1/vip1");
			NGUITools.FindInChild<UILabel> (vip_spr1.gameObject, "level").text = vip.ToString ();
			vip_spr1.spriteName = "VIP_background";
			// The rate is stored as a scaled integer: "12550" gives (12550 - 10000) / 100f = 25.5,
			// shown as "25.5%".
			FindInChild<UILabel> ("right/1/cur").text = (int.Parse (vo1.value) - 10000) / 100f + "%";
			if (vo2 == null) {
				FindChild ("right/1/next").SetActive (false);
				FindChild ("right/1/nextLabel").SetActive (false);
				FindChild ("right/1/arrow").SetActive (false);
				FindChild ("right/1/vip2").SetActive (false);
			} else {
				FindChild ("right/1/next").SetActive (true);
				FindChild ("right/1/nextLabel").SetActive (true);
				FindChild ("right/1/arrow").SetActive (true);
				FindChild ("right/1/vip2").SetActive (true);
				FindInChild<UILabel> ("right/1/next").text = (int.Parse (vo2.value) - 10000) / 100f + "%";
				UISprite vip_spr2 = FindInChild<UISprite> ("right/1/vip2");
				NGUITools.FindInChild<UILabel> (vip_spr2.gameObject, "level").text = (MeVo.instance.vip + 1).ToString ();
				vip_spr2.spriteName = "VIP_background";
			}

			//其他两个
			UpdateItem(FindChild ("right/2"),101002u);
			UpdateItem(FindChild ("right/3"),101003u);
		}

		private void UpdateItem(GameObject go, uint itemId)
		{
			// Each call builds one row, and its counters (curUse, count, max, maxShow) are
			// captured by the click lambdas as they are at call time. Every refresh assigns new
			// handlers, which replace the old ones. The add, reduce and btn_use fields are
			// reassigned here too, so after OpenExpAddWin they point at the "right/3" row.
			ItemContainer c = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild (go, "item")).initContainer();
			c.setGoods (itemId);
			c.updateGoodsSprite ();
			uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag (itemId);
			c.setItemCount (count, false, true);
			int max = (int)Singleton<OffHookMode>.Instance.GetMaxAddUseCount (itemId);
			// The selectable maximum is the lower of the bag count and the use limit: 5 held with
			// a limit of 3 gives 3.
			int maxShow = Math.Min ((int)count, max);
			UILabel label = NGUITools.FindInChild<UILabel> (go, "numSelect/use_count/Label");
			add = NGUITools.FindInChild<Button> (go, "numSelect/btn_increase");
			reduce = NGUITools.FindInChild<Button> (go, "numSelect/btn_decrease");
			btn_use = NGUITools.FindInChild<Button> (go,"numSelect/btn_use");
			NGUITools.FindInChild<UILabel> (go, "desc/value").text = TimeUtil.GetTimeHhmm2 (Singleton<OffHookMode>.Instance.GetItemAddRemainTime (itemId));
			if (itemId != 101001u)
			{
				NGUITools.FindInChild<UILabel> (go, "desc").text = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name + "：";
			}
			// The selection starts at 1, or at 0 when maxShow is 0.
			int curUse = Math.Min (1, maxShow);
			label.text = curUse + "/" + maxShow;
			btn_use.onClick = (o) => 
			{
				if (o == FindChild ("items/1/numSelect/btn_use")) 
				{
					Singleton<MallMainView>.Instance.OpenView (MallMainView.OpenType.onlyPay);
					return;
				}

				// With nothing selected, the button opens the acquisition guide if uses remain but
				// the bag is empty, or shows message OffHookView_100 if no uses remain.
				if (curUse == 0) 
				{
					if (max > 0)
					{
						if (count == 0)
						{
							Singleton<GoodsGuideToGetView>.Instance.OpenTheView(itemId);
						}
					} 
					else 
					{
						MessageManager.Show (LanguageManager.GetWord("OffHookView_100"), MessageManager.ShowType.NORMAL);
					}
					return;
				}
				
				PGoods pgood = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId (itemId);
				// Uses the selected amount from the first PGoods found for this item id.
				Singleton<GoodsControl>.Instance.UseGoodsMany (pgood.id,(ushort)curUse);
			};
			add.onClick = (o) => 
			{
				// The bag is checked live, so an empty bag opens the guide instead of changing the
				// count.
				if (Singleton<GoodsMode>.Instance.getGoodsCountInBag (itemId) == 0) 
				{
					Singleton<GoodsGuideToGetView>.Instance.OpenTheView (itemId);
					return;
				}
				
				// The count is clamped to maxShow: with maxShow 3, clicks go 1→2→3→3.
				curUse++;
				if (curUse > maxShow)
				{
					curUse = maxShow;
				}
				label.text = curUse + "/" + maxShow;
			};
			reduce.onClick = (o) => 
			{
				curUse--;
				// Going below 1 resets the count to min(1, maxShow), so it stays at 1, or at 0
				// when maxShow is 0.
				if (curUse <= 0)
				{
					curUse = Math.Min (1, maxShow);
				}
				label.text = curUse + "/" + maxShow;
			};
		}

		private void OpenAwardPreview()
		{
			AwardPreview.SetActive (true);
			uint[] ii = Singleton<OffHookMode>.Instance.GetAwardDisplay ();
			// The preview has 15 fixed slots, "items/1" to "items/15": slot i shows ii[i-1], and
			// slots beyond the array are cleared, so 4 ids fill slots 1–4 and clear 5–15.
			for (int i = 1; i <= 15; i++)
			{
				ItemContainer c = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild (AwardPreview, "items/" + i));
				c.initContainer ();
				if (ii.Length > i - 1)
				{
					c.setGoods (ii[i - 1]);
					c.updateGoodsSprite ();
				} 
				else 
				{
					c.Clear ();
				}
			}
		}

		private void CloseAwardPreview()
		{
			AwardPreview.SetActive (false);
		}
		
		private void OpenEffectDetail()
		{
			EffectDetail.SetActive (true);
			string info = Singleton<OffHookMode>.Instance.GetHookRateDesc ();
			NGUITools.FindInChild<UILabel> (EffectDetail, "label").text = info;
		}

		private void CloseEffectDetail()
		{
			EffectDetail.SetActive (false);
		}

		private void OnUseItem(GameObject go)
		{
			// The zero branch mirrors the row buttons: it opens the guide when uses remain but the
			// bag is empty, and shows OffHookView_200 when no uses remain.
			if (useItem == 0)
			{
				uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242u);
				if (Singleton<OffHookMode>.Instance.GetCanMaxUseCount() > 0)
				{
					if (count == 0)
					{
						Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100242u);
					}
				} 
				else 
				{
					MessageManager.Show (LanguageManager.GetWord("OffHookView_200"), MessageManager.ShowType.NORMAL);
				}
				return;
			}
			PGoods pgood = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId (100242u);
			// Sends useItem, which UpdateGuajiItem has set to the current maximum.
			Singleton<GoodsControl>.Instance.UseGoodsMany (pgood.id,(ushort)useItem);
		}

		private void OnChangeNum(GameObject go)
		{
			if (go == add.gameObject)
			{
				useItem++;
				if (useItem > maxUse)
				{
					useItem = maxUse;
				}
			} 
			else if (go == reduce.gameObject) 
			{
				useItem--;
				if (useItem <= 0)
				{
					useItem = Math.Min (1, maxUse);
				}
			} 
			else 
			{
				useItem = maxUse;
			}
			UpdateGuajiItem ();
		}

        private void OnGetGoods(GameObject go)
        {
            RoleOffHookInfoMsg_3_57 info = Singleton<OffHookMode>.Instance.info;
            if (info == null || info.goods.Count <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("OffHookView_300"), MessageManager.ShowType.NORMAL);
                return;
            }
            Singleton<OffHookControl>.Instance.RequestGetGoods();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<OffHookMode>.Instance.dataUpdated += UpdateHandler;
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<OffHookMode>.Instance.dataUpdated -= UpdateHandler;
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        public void UpdateGoodsHandler(object sender, int code)
        {
            // Only the UPDATE_GOODS code refreshes the marker, the item 100242 counter and the
            // right-side rows.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
				UpdateTips();
				UpdateGuajiItem ();
				OpenExpAddWin ();
            }
        }

        private void UpdateHandler(object sender, int code)
        {
            // Code 1 refreshes everything, code 2 refreshes only the marker, and any other code is
            // ignored.
            switch (code)
            {
                case 1:
                    UpdateInfo();
					UpdateTips();
                    break;
                case 2:
					UpdateTips();
                    break;
            }
        }
        
        private void UpdateGuajiItem()
        {
			uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242u);
			maxUse = (int)Singleton<OffHookMode>.Instance.GetMaxUseCount();
            // Every refresh resets the chosen quantity to the maximum; the label shows it over the
            // bag count, so a maximum of 2 with 7 held reads "2/7".
            useItem = maxUse;
			guajiNumLabel.text = useItem + "/" + count;
        }

        private void UpdateInfo()
        {
            RoleOffHookInfoMsg_3_57 data = Singleton<OffHookMode>.Instance.info;
            // Without data, the time label and the bar keep their previous values, but the item
            // counters and VIP rows are still refreshed.
            if (data != null)
            {
				remainTime.text = com.game.utils.TimeUtil.GetTimeHhmm2(data.remainTime);
				// The bar fills in proportion to 72000: a remainTime of 36000 fills half of it.
				expProgress.fillAmount = data.remainTime / 72000.0f;
            }
				
            UpdateGuajiItem();
            OpenExpAddWin();
        }

        public override void Update()
        {
			if (guajiItem != null) {
				guajiItem.setItemCount (Singleton<GoodsMode>.Instance.getGoodsCountInBag (100242u), false, true);
			}
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();        
            // UpdateInfo runs before UpdateTips so that the counts are current when the marker is
            // set.
            UpdateInfo();
			UpdateTips ();
        }
    }
}
