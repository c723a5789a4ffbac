/*
 * Shows a tabbed shop of limited gift packs. Opening the view closes other views and asks the
 * server for the pack list. When the shop model raises its list-updated code, the packs are
 * sorted, one toggle tab is built or reused per pack, and one tab is force-selected. Selecting a
 * tab fills the reward grid, ad text, old price and buy button from that pack's gift config, and
 * stores it as the current pack, which the buy button and the purchase handler read. A purchase
 * reply updates the current pack, refreshes the button and rebuilds the tabs, while each frame the
 * countdown label shows the seconds left.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;
using com.game.module.Guide;
using Assets.Scripts.com.game.module.Mall;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.module.SystemData;
using com.game.utils;
using System;

namespace Com.Game.Module.GratiaGiftShop
{
    public class GratiaGiftShopView : BaseView<GratiaGiftShopView>
    {
        UILabel Lab_time;
        public List<PCustomDataType.POpenServerGift> list = new List<PCustomDataType.POpenServerGift>();
        UIGrid grid;
        GameObject ItemMode;
        UIGrid TogGrid;
        GameObject TogMode;
        Button btn_buy;
        public List<UIToggle> tog = new List<UIToggle>();
        /// <summary>
        /// Pack of the selected tab, set only by a tab's state-change handler; the buy button and
        /// the purchase handler read it, so both rely on a tab having been selected first.
        /// </summary>
        PCustomDataType.POpenServerGift curDate;
        SysGiftVo curGiftVo;
        string StrTips;
        /// <summary>
        /// True until UpdateItem picks a tab to select; it is reset before each rebuild and when
        /// the view closes.
        /// </summary>
        bool frist = true;
        UILabel lab_ads;

        /// <summary>
        /// Old-price group, shown only while the selected pack's show_price is non-zero.
        /// </summary>
        GameObject go_old;
        UILabel lab_old;

        public override string url
        {
            get { return "UI/GratiaGiftShop/GratiaGiftShopView.assetbundle"; }
        }
        public override int panelID
        {
            get { return 533; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.NORMAL; }
        }

        public override bool IsHideMainView
        {
            get { return true; }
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
            FindInChild<UIWidgetContainer>("btn_close").onClick = delegate (GameObject o)
            {
                this.CloseView();
            };
            btn_buy = FindInChild<Button>("Pay/btn_buy");
            btn_buy.onClick = delegate (GameObject o)
            {
                // Flag 0 with purchases left starts a payment for the pack id at the first diam
                // entry of its price row; flag 1 instead sends the 29_142 request with the pack id
                // and type, and any other state does nothing.
                if (curDate.isPayed == 0 && curDate.remainTimes > 0)
                {
                    SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(curGiftVo.price);
                    PayUtils.GoToPay((int)curDate.id, (int)priceVo.diam[0], "0", "特惠礼包", true);
                }
                else if (curDate.isPayed == 1)
                {
                    Singleton<GratiaGiftShopControl>.Instance.Sen_29_142(curDate.id, curDate.type);
                }
            };
            Lab_time = FindInChild<UILabel>("Pay/Lab_time");
            grid = FindInChild<UIGrid>("ScrollView/grid");
            // Child "0" of each grid is both the first slot and the template cloned for further
            // slots.
            ItemMode = FindChild("ScrollView/grid/0");
            TogGrid = FindInChild<UIGrid>("toggles");
            // Clearing startsActive keeps any tab from selecting itself on load, so the only
            // selection comes from UpdateItem forcing one tab on.
            foreach (Transform item in TogGrid.transform)
            {
                item.GetComponent<UIToggle>().startsActive = false;
            }
            TogMode = FindChild("toggles/0");
            lab_ads = FindInChild<UILabel>("lab_ads");

            go_old = FindChild("go_oldPrice");
            lab_old = NGUITools.FindInChild<UILabel>(go_old, "lab_old");
        }

        private void UpdateItem()
        {
            frist = true;
            int index = 0;
            // An empty pack list closes the shop instead of showing empty tabs.
            if (Singleton<GratiaGiftShopMode>.Instance.list.Count == 0)
            {
                CloseView();
                return;
            }
            // This takes the model's own list object, so the sort below also reorders the model's
            // list.
            list = Singleton<GratiaGiftShopMode>.Instance.list;
            // Orders packs by id, then by type, so tab positions are stable: packs (2,1) and (1,3)
            // end up as (1,3) then (2,1).
            list.Sort((o2, o1) =>
            {
                if (o2.id == o1.id)
                {
                    return (int)(o2.type - o1.type);
                }
                return (int)(o2.id - o1.id);
            });
            UIToggle toggle = null;
            foreach (PCustomDataType.POpenServerGift info in list)
            {
                // Gift config rows are keyed id * 100 + type, e.g. id 3 and type 2 read row 302; a
                // pack without a row gets no tab and does not advance index.
                uint key = info.id * 100 + info.type;
                SysGiftVo vo = BaseDataMgr.instance.GetDataById<SysGiftVo>(key);
                if (vo == null) continue;
                UpdateTogInfo(vo, index, info);
                // First preference is the first pack with payment flag 1, whose button offers a
                // claim.
                if (frist && info.isPayed == 1)
                {
                    toggle = NGUITools.FindChild(TogGrid.gameObject, index.ToString()).GetComponent<UIToggle>();
                    frist = false;
                }
                index++;
            }

            // Second preference, when no such pack exists, is the first pack with purchases left,
            // with index counting every pack in the list.
            if (frist == true && toggle == null)
            {
                index = 0;
                foreach (PCustomDataType.POpenServerGift info in list)
                {
                    if (info.remainTimes > 0 && TogGrid.transform.childCount > index)
                    {
                        toggle = NGUITools.FindChild(TogGrid.gameObject, index.ToString()).GetComponent<UIToggle>();
                        frist = false;
                        break;
                    }
                    index++;
                }
            }

            // Last resort is tab 0, so a tab is selected whenever any tab exists.
            if (toggle == null && TogGrid.transform.childCount > 0)
            {
                toggle = NGUITools.FindChild(TogGrid.gameObject, "0").GetComponent<UIToggle>();
            }

            if (toggle != null)
            {
                // Forcing the value raises the tab's state-change handler, which fills the reward
                // area and sets curDate and curGiftVo.
                toggle.ForceSetValueTrue();
            }
        }

        void UpdateTogInfo(SysGiftVo vo, int index, PCustomDataType.POpenServerGift p)
        {
            // Tabs are named by index; an existing tab is reused and only missing ones are cloned
            // from the template, so a rebuild after a purchase adds no duplicates.
            GameObject go = NGUITools.FindChild(TogGrid.gameObject, index.ToString());
            if (go == null)
            {
                go = NGUITools.AddChild(TogGrid.gameObject, TogMode);
                go.name = index.ToString();
            }
            UISprite sprite = NGUITools.FindInChild<UISprite>(go, "icon");
            // Icon sprites are picked by position, e.g. index 0 uses kflb_1.
            ItemSpriteExt.SetItemIcon(sprite, "kflb_" + (index + 1));
            NGUITools.FindInChild<UILabel>(go, "label").text = vo.words[0][0];//文字
            if (p.remainTimes > 0)
            {
                // Shows the remaining count in Chinese numerals, or the sold-out text when none
                // are left.
                NGUITools.FindInChild<UILabel>(go, "tips/desc").text = string.Format("剩余{0}次", VoUtils.GetChineseNum((int)p.remainTimes));
            }
            else
            {
                NGUITools.FindInChild<UILabel>(go, "tips/desc").text = "已售罄";
            }
            GameObject yigoumai = NGUITools.FindChild(go, "hhhd");
            // The hhhd marker is visible only while the pack's payment flag is 1.
            yigoumai.SetActive(p.isPayed == 1);
            SysGiftVo Vo = vo;

            UIToggle toggle = go.GetComponent<UIToggle>();
            // Assigned with =, so a rebuild replaces the earlier handler on a reused tab; the
            // handler captures this tab's object, pack and config.
            toggle.onStateChange = delegate (bool s)
            {
                if (s)
                {
                    // The selected tab's icon is scaled to 1.2 and set back to 1 on deselect.
                    NGUITools.FindChild(go, "icon").transform.localScale = Vector3.one * 1.2f;
                    RewardInfo(Vo);

                    lab_ads.text = Vo.show_ads;

                    ExtendUtils.SetActive_EX(go_old, Vo.show_price != 0);

                    if (Vo.show_price > 0)
                    {
                        lab_old.text = string.Format("原价:{0}", Vo.show_price);
                    }

                    curDate = p;
                    curGiftVo = Vo;
                    btn_buy.FindChild("hhhd").SetActive(curDate.isPayed == 1);
                    // Buyable shows the price from the first diam entry, flag 1 shows the claim
                    // label, and anything else disables the button with the sold-out text; price
                    // type money 1 and the others differ only in which tip text key fills StrTips.
                    if (curDate.isPayed == 0 && curDate.remainTimes > 0)
                    {
                        btn_buy.isEnabled = true;
                        SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(curGiftVo.price);
                        if (priceVo.money == 1)
                        {
                            btn_buy.label.text = string.Format("购买 {0}元", priceVo.diam[0]);
                            StrTips = string.Format(LanguageManager.GetWord("GoodsLimitsShopView_200"), priceVo.diam[0]);
                        }
                        else
                        {
                            btn_buy.label.text = string.Format("购买 {0}元", priceVo.diam[0]);
                            StrTips = string.Format(LanguageManager.GetWord("GoodsLimitsShopView_100"), priceVo.diam[0]);
                        }
                    }
                    else if (curDate.isPayed == 1)
                    {
                        btn_buy.isEnabled = true;
                        btn_buy.label.text = string.Format("领取奖励");
                    }
                    else
                    {
                        btn_buy.isEnabled = false;
                        btn_buy.label.text = string.Format("已售罄");
                    }
                }
                else
                {
                    NGUITools.FindChild(go, "icon").transform.localScale = Vector3.one;
                }
            };


            if ((curTog == null) && (p.isPayed == 1))
            {
                curTog = go.GetComponent<UIToggle>();
            }
            TogGrid.Reposition();
        }

        UIToggle curTog;

        void initTog()
        {
            if (curTog != null)
            {
                vp_Timer.In(0, delegate ()
                {
                    curTog.value = true;
                });
            }
        }

        void RewardInfo(SysGiftVo vo)
        {
            // Loops to the larger of the reward count and the existing slots, e.g. 3 rewards with
            // 5 slots fills slots 0 to 2 and hides 3 and 4; slots are never destroyed.
            int len = vo.goods[0].Length > grid.transform.childCount ? vo.goods[0].Length : grid.transform.childCount;
            for (int i = 0; i < len; i++)
            {
                if (i < vo.goods[0].Length)
                {
                    GameObject go = grid.FindChild(i.ToString());
                    if (go == null)
                    {
                        go = NGUITools.AddChild(grid.gameObject, ItemMode);
                        go.name = i.ToString();
                    }
                    go.SetActive(true);

                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                    // Each reward entry is a pair of goods id and count.
                    container.setGoods(vo.goods[0][i][0], 0, true);
                    container.setItemCount(vo.goods[0][i][1], true);
                    container.updateGoodsSprite();
                }
                else
                {
                    grid.FindChild(i.ToString()).SetActive(false);
                }
            }

            grid.Reposition();
        }

        public override void OpenView()
        {
            // Every other view is closed before this one opens.
            ViewManager.CloseAllView(false, null);
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            lab_ads.text = string.Empty;
            ExtendUtils.SetActive_EX(go_old, false);
            // Requests the pack list; the reply reaches UpdateItem through updateHandler.
            Singleton<GratiaGiftShopControl>.Instance.Sen_29_141();
        }

        protected override void HandleBeforeCloseView()
        {
            this.frist = true;
            base.HandleBeforeCloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GratiaGiftShopMode>.Instance.dataUpdated += updateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GratiaGiftShopMode>.Instance.dataUpdated -= updateHandler;
        }
        public void updateHandler(object sender, int code)
        {
            // Ignores events from any sender other than the shop model.
            if (Singleton<GratiaGiftShopMode>.Instance == sender)
            {
                if (code == Singleton<GratiaGiftShopMode>.Instance.UPDATE_GRATIAGIFTSHOP)
                {
                    UpdateItem();
                }
                if (code == Singleton<GratiaGiftShopMode>.Instance.UPDATE_GRATIAGIFTBUY)
                {
                    GiftOpenServerGiftBuyMsg_29_142 buyInfo = Singleton<GratiaGiftShopMode>.Instance.CurBuyItemInfo;
                    // A reply for the selected pack sets its flag to 0 and takes the server's
                    // remaining count, so the button below becomes buyable or sold out.
                    if (buyInfo.id == curDate.id && buyInfo.type == curDate.type)
                    {
                        curDate.isPayed = 0;
                        curDate.remainTimes = buyInfo.remainTimes;
                    }
                    btn_buy.FindChild("hhhd").SetActive(curDate.isPayed == 1);
                    if (curDate.isPayed == 0 && curDate.remainTimes > 0)
                    {
                        btn_buy.isEnabled = true;
                        SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(curGiftVo.price);
                        if (priceVo.money == 1)
                        {
                            btn_buy.label.text = string.Format("购买 {0}元", priceVo.diam[0]);
                            StrTips = string.Format(LanguageManager.GetWord("GoodsLimitsShopView_200"), priceVo.diam[0]);
                        }
                        else
                        {
                            btn_buy.label.text = string.Format("购买 {0}元", priceVo.diam[0]);
                            StrTips = string.Format(LanguageManager.GetWord("GoodsLimitsShopView_100"), priceVo.diam[0]);
                        }
                    }
                    else if (curDate.isPayed == 1)
                    {
                        btn_buy.isEnabled = true;
                        btn_buy.label.text = string.Format("领取礼包");
                    }
                    else
                    {
                        btn_buy.isEnabled = false;
                        btn_buy.label.text = string.Format("已售罄");
                    }

                    // The rebuild then reselects a tab by the rules in UpdateItem, which can move
                    // the selection away from the pack just bought.
                    UpdateItem();
                }
            }
        }


        public override void Update()
        {
            if (Singleton<GratiaGiftShopMode>.Instance.IsOpen)
            {
                // Seconds left are the model's end time minus server time, clamped at 0; e.g. end
                // 1000 and now 940 show 60 seconds.
                int s = (int)(Singleton<GratiaGiftShopMode>.Instance.Time - ServerTime.Instance.Timestamp);
                if (s <= 0)
                {
                    s = 0;
                }
                Lab_time.text = TimeUtil.GetTimeHhmmss2(s);
            }
        }
    }
}
