/*
 * Shows the limited-time shop's items in fixed slots and counts down its remaining time. Init
 * wires the close and pay buttons, collects the slots and draws them. Opening the view closes all
 * others and requests a fresh listing, and each UPDATE_LIMITSHOP or UPDATE_LIMITSHOPBUY event from
 * the mode redraws the slots. Buying asks for confirmation, then sends 5_41 with the slot's
 * number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Mall;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using Proto;
using PCustomDataType;
using Random = UnityEngine.Random;

namespace Com.Game.Module.GoodsLimitsShop
{
    public class GoodsLimitsShopView : BaseView<GoodsLimitsShopView>
    {
        private UILabel Lab_time;
        private UIGrid grid;
        public List<PLimitShopItem> list = new List<PLimitShopItem>();
        List<GameObject> Items = new List<GameObject>();
        public override string url
        {
            get { return "UI/GoodsLimitsShop/GoodsLimitsShopView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) =>
            {
                CloseView();
            };
            // The pay button closes every view before opening the mall on its pay tab.
            FindInChild<Button>("Pay/btn_join").onClick = (o) =>
            {
                ViewManager.CloseAllView(false);
                Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
            };
            Lab_time = FindInChild<UILabel>("Pay/Lab_time");
            grid = FindInChild<UIGrid>("Items");
            Items.Clear();
            // Slots are looked up by the names "1" through childCount in order, so Items[i] is the
            // child named i+1.
            for (int i = 1; i <= grid.gameObject.transform.childCount; i++)
            {
                Items.Add(NGUITools.FindChild(grid.gameObject, i.ToString()));
            }

            

            UpdateItem();
        }

        void UpdateItem()
        {
            int count = 0;
            // With an empty listing the slots keep what they last showed.
            if(Singleton<GoodsLimitsShopMode>.Instance.list.Count==0)
            {
                return;
            }
            // This is the mode's own list instance, so the sort below also reorders the mode's
            // list in place.
            list = Singleton<GoodsLimitsShopMode>.Instance.list;
            // Sorts by ascending pos, so the lowest pos fills the first slot.
            list.Sort((o2,o1)=>{ return o2.pos - o1.pos; });
            foreach (PLimitShopItem it in Singleton<GoodsLimitsShopMode>.Instance.list)
            {
                // The confirmation text uses the discounted price plus a currency word chosen by
                // moneyType. Type 1 gets the icon_ls_1 sprite and every other type gets icon_bz_1.
                String str = it.discount.ToString();
                if (it.moneyType == 1)
                {
                    NGUITools.FindInChild<UISprite>(Items[count], "price/old_price/icon").spriteName = "icon_ls_1";
                    NGUITools.FindInChild<UISprite>(Items[count], "price/cur_price/icon").spriteName = "icon_ls_1";
                    str += "贝利";
                }
                else
                {
                    NGUITools.FindInChild<UISprite>(Items[count], "price/old_price/icon").spriteName = "icon_bz_1";
                    NGUITools.FindInChild<UISprite>(Items[count], "price/cur_price/icon").spriteName = "icon_bz_1";
                    str += "彩贝";
                }
                NGUITools.FindInChild<UILabel>(Items[count], "price/old_price").text = it.money.ToString();
                NGUITools.FindInChild<UILabel>(Items[count], "price/cur_price").text = it.discount.ToString();
                Button ButGet = NGUITools.FindInChild<Button>(Items[count], "btn_get");
                ButGet.onClick = (go) =>
                {
                    // str is declared inside the loop, so each button's closure keeps its own
                    // price text.
                    ConfirmMgr.Instance.ShowCommonAlert2(String.Format(LanguageManager.GetWord("GoodsLimitsShopView_100"), str), String.Empty,()=>
                    {
                        // The position sent is parsed from the name of the button's parent object,
                        // which is the slot name set up in Init, not from it.pos.
                        Singleton<GoodsLimitsShopControl>.Instance.Sen_5_41(byte.Parse(go.transform.parent.name));
                    });

                };
                UISprite isbuy = NGUITools.FindInChild<UISprite>(Items[count], "buy");
                // The sold-out marker is hidden on every draw. It is shown again only when count
                // is 0, which also disables the buy button.
                NGUITools.SetActive(isbuy, false);
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(it.goodsId);
                // Item color is 1-based, so color 1 picks the first ColorStrings entry.
                NGUITools.FindInChild<UILabel>(Items[count], "ItemName").text = ColorUtils.ColorStrings[vo.color - 1] + vo.name;

                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(Items[count], "item")).initContainer();
                item.setGoods(it.goodsId, 0);
                item.setItemCount(it.count);
                if (it.count == 0)
                {
                    ButGet.isEnabled = false;
                    NGUITools.SetActive(isbuy, true);
                }
                item.updateGoodsSprite();
                count++;
            }
        }

        public override void OpenView()
        {
            ViewManager.CloseAllView(false);
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Every open sends a 5_40 request, and its reply redraws the slots through
            // updateHandler.
            Singleton<GoodsLimitsShopControl>.Instance.Sen_5_40();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsLimitsShopMode>.Instance.dataUpdated += updateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsLimitsShopMode>.Instance.dataUpdated -= updateHandler;
        }

        public void updateHandler(object sender, int code)
        {
            // Events from other senders are ignored, and both update codes redraw the same way.
            if (sender == Singleton<GoodsLimitsShopMode>.Instance)
            {
                if (code == Singleton<GoodsLimitsShopMode>.Instance.UPDATE_LIMITSHOP)
                {
                    UpdateItem();
                }
                if (code == Singleton<GoodsLimitsShopMode>.Instance.UPDATE_LIMITSHOPBUY)
                {
                    UpdateItem();
                }
            }
        }

        public override void Update()
        {
            if (Singleton<GoodsLimitsShopMode>.Instance.IsOpen)
            {
                // Whole seconds left on the local clock, clamped at 0: a deadline of 350 at
                // realtime 120.4 gives 229.
                int times = (int)(Singleton<GoodsLimitsShopMode>.Instance.Time - UnityEngine.Time.realtimeSinceStartup);
                if (times <= 0)
                {
                    times = 0;
                }
                Lab_time.text = TimeUtil.GetTimeHhmmss2(times);
            }
        }
    }
}
