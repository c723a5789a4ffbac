/*
 * A shop window with three top tabs: mall, buy-and-sell (auction) and pay. Inside the mall tab,
 * five category toggles each open MallView for one OpenType. Callers store openType, m_type,
 * subType or m_ViewId through InitOpenView or an OpenView overload before base.OpenView runs.
 * HandleAfterOpenView then forces a top tab on; its handler, StateChange, turns a category toggle
 * on according to openType, and that toggle's handler, onToggleChange, opens MallView. Red-dot
 * "hhhd" objects mirror MallMode flags on open and on MallMode or VIPModel data events, and
 * closing hides every child view and resets the tab choice.
 */
namespace com.game.module.Mall
{
    using Assets.Scripts.com.game.module.Auction;
    using Assets.Scripts.com.game.module.Role.Goods;
    using Assets.Scripts.com.game.module.VIP;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.main;
    using com.game.module.test;
    using com.game.sound;
    using com.game.utils;
    using PCustomDataType;
    using UnityEngine;

    /// <summary>
    /// Singleton view; the top-tab and category handlers are wired in Init, so the fields below are
    /// only valid after Init has run.
    /// </summary>
    public class MallShopView : BaseView<com.game.module.Mall.MallShopView>
    {
        private UISprite bind_hhhd;
        private UISprite vip_hhhd;
        public UIToggle btn_item;
        public UIToggle btn_limit;
        public UIToggle btn_bind;
        public UIToggle btn_dh;
        public UIToggle btn_justice;
        public GameObject hhhd_dh;
        public UIToggle btn_vip;
        private UIToggle tog_buyAndSell;
        private UIToggle tog_mall;
        private GameObject hhhd_mall;
        private UIToggle tog_pay;
        private UILabel title;
        private GameObject function;
        private GameObject hhhd_pay;
        /// <summary>
        /// False until the first time a category toggle turns on; onToggleChange sets it and never
        /// clears it.
        /// </summary>
        private bool isTogInit;
        private GameObject go_childRoot;
        /// <summary>
        /// Passed to MallMainView when the pay tab is selected, then cleared to 0, so it only
        /// affects the first pay-tab selection after InitOpenView.
        /// </summary>
        private int m_ViewId;
        /// <summary>
        /// Chooses which category toggle StateChange turns on; Charge also forces the mall tab in
        /// HandleAfterOpenView.
        /// </summary>
        private OpenType openType = OpenType.Gift;
        private byte typeIndex = 1;
        /// <summary>
        /// Copied into MallMode.subType each time a category toggle turns on.
        /// </summary>
        private byte subType;
        private bool isredtowerview;
        /// <summary>
        /// Set by OpenPushGoods and consumed once by StateChange, which then asks MallMode for the
        /// pushed limit goods.
        /// </summary>
        public bool isPushGoods;
        public OpenShopViewCallBack openShopViewcallback;
        /// <summary>
        /// Top-tab choice used by HandleAfterOpenView: 1 selects mall, 2 selects buy-and-sell, any
        /// other value selects pay.
        /// </summary>
        private uint m_type = 1;

        /// <summary>
        /// Uses the same id that panelID returns.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return OpenLevelLimitManager.CheckOpenState(42, false);
            }
        }

        public MallShopView()
        {
        }

        /// <summary>
        /// Both models report to the same DataUpdated, which tells them apart by sender;
        /// CancelUpdateHandler must remove exactly these two subscriptions.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            MallMode.Instance.dataUpdated += DataUpdated;
            VIPModel.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            MallMode.Instance.dataUpdated -= DataUpdated;
            VIPModel.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// The mall tab's dot (hhhd_mall) is the OR of the credit and VIP flags, so each red-point
        /// event recomputes it from both. For example, VipRedPoint false and CreditRedPoint true
        /// still keeps the mall dot on. UPDATE_BUY_INFO is ignored here, and both pay codes only
        /// refresh the pay dot.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == MallMode.Instance)
            {
                if (code == MallMode.Instance.UPDATE_VIP_RED_POINT_UPDATE)
                {
                    NGUITools.SetActive(this.bind_hhhd, MallMode.Instance.VipRedPoint);
                    ExtendUtils.SetActive_EX(this.hhhd_mall, MallMode.Instance.CreditRedPoint || MallMode.Instance.VipRedPoint);
                }
                else if (code == MallMode.Instance.UPDATE_CREDIT_RED_POINT)
                {
                    ExtendUtils.SetActive_EX(this.hhhd_dh, MallMode.Instance.CreditRedPoint);
                    ExtendUtils.SetActive_EX(this.hhhd_mall, MallMode.Instance.CreditRedPoint || MallMode.Instance.VipRedPoint);
                }
                else if (code != MallMode.Instance.UPDATE_BUY_INFO)
                {
                    if (code == MallMode.Instance.UPDATE_PAYREWARDAWARD)
                    {
                        this.SetPayHHHD();
                    }
                    else if (code == MallMode.Instance.UPDATE_PAY_INFO)
                    {
                        this.SetPayHHHD();
                    }
                }
            }
            else if (code == 999 || code == 1 || code == 12)
            {
                this.SetPayHHHD();
            }
        }

        /// <summary>
        /// Releases the child views and the MallMode left-item list before the base teardown.
        /// </summary>
        public override void Destroy()
        {
            ConversionView.Instance.Clear();
            MallView.Instance.Clear();
            MallMode.Instance.list_leftItem.Clear();
            AuctionView.Instance.Clear();
            SubAuctionView.Instance.Clear();
            SubSellView.Instance.Clear();
            base.Destroy();
        }

        /// <summary>
        /// Charge takes priority over m_type and always lands on the mall tab. Otherwise m_type
        /// picks the tab, for example InitOpenView(2) gives m_type 2 and the buy-and-sell tab. Each
        /// top toggle's onStateChange is StateChange, set in Init. The red dots are set directly
        /// here because no data event may arrive while the window is open.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            if (this.openType == OpenType.Charge)
            {
                this.tog_mall.ForceSetValueTrue();
            }
            else if (this.m_type == 1)
            {
                this.tog_mall.ForceSetValueTrue();
            }
            else if (this.m_type == 2)
            {
                this.tog_buyAndSell.ForceSetValueTrue();
            }
            else
            {
                this.tog_pay.ForceSetValueTrue();
            }
            this.UpdateActionInfo();
            this.SetPayHHHD();
            ExtendUtils.SetActive_EX(this.bind_hhhd.gameObject, MallMode.Instance.VipRedPoint);
            ExtendUtils.SetActive_EX(this.hhhd_dh, MallMode.Instance.CreditRedPoint);
            ExtendUtils.SetActive_EX(this.hhhd_mall, MallMode.Instance.CreditRedPoint || MallMode.Instance.VipRedPoint);
            // Started on open and stopped with the same id in HandleBeforeCloseView.
            SoundMgr.Instance.PlayUIAudio("3029", 0f, false, false);
        }

        /// <summary>
        /// Every child view is closed first, whichever tab was showing, so none stays visible after
        /// the shell closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            ConversionView.Instance.CloseView();
            MallView.Instance.CloseView();
            AuctionView.Instance.CloseView();
            SubAuctionView.Instance.CloseView();
            SubSellView.Instance.CloseView();
            SubGuildAuctionView.Instance.CloseView();
            MallMainView.Instance.CloseView();
            // m_type and openType are reset so that an open without InitOpenView lands on the mall tab.
            this.m_type = 1;
            this.openType = OpenType.Gift;
            base.HandleBeforeCloseView();
            // Restores the gold display, which onToggleChange may have switched to justice or
            // honor.
            com.game.module.main.MoneyView.Instance.ShowGold();
            SoundMgr.Instance.Stop("3029", false, 0u);
        }

        /// <summary>
        /// Finds every widget by its path inside the prefab. A renamed child in the asset would
        /// make these lookups come back empty and break the later handlers.
        /// </summary>
        protected override void Init()
        {
            this.title = base.FindInChild<UILabel>("bg/title_bg/title");
            NGUITools.FindInChild<Button>(base.gameObject, "btn_close").onClick = new UIWidgetContainer.VoidDelegate(obj => this.CloseView());
            this.tog_buyAndSell = NGUITools.FindInChild<UIToggle>(base.gameObject, "toggles/tog_buyAndSell");
            this.tog_mall = NGUITools.FindInChild<UIToggle>(base.gameObject, "toggles/tog_mall");
            this.hhhd_mall = this.tog_mall.FindChild("hhhd");
            this.tog_pay = NGUITools.FindInChild<UIToggle>(base.gameObject, "toggles/tog_Pay");
            this.hhhd_pay = this.tog_pay.FindChild("hhhd");
            ExtendUtils.SetActive_EX(this.hhhd_pay, false);
            this.function = NGUITools.FindChild(base.gameObject, "function");
            this.tog_mall.onStateChange = new UIToggle.OnStateChange(this.StateChange);
            this.tog_buyAndSell.onStateChange = new UIToggle.OnStateChange(this.StateChange);
            this.tog_pay.onStateChange = new UIToggle.OnStateChange(this.StateChange);
            this.btn_item = NGUITools.FindInChild<UIToggle>(base.gameObject, "function/0btn_menu_item");
            // None of the category toggles starts on; StateChange selects one from openType when
            // the mall tab opens.
            this.btn_item.startsActive = false;
            this.btn_limit = NGUITools.FindInChild<UIToggle>(base.gameObject, "function/1btn_menu_limit");
            this.btn_limit.startsActive = false;
            this.btn_bind = NGUITools.FindInChild<UIToggle>(base.gameObject, "function/2btn_menu_bind");
            this.btn_bind.startsActive = false;
            this.btn_justice = NGUITools.FindInChild<UIToggle>(base.gameObject, "function/5btn_menu_justice");
            this.btn_justice.startsActive = false;
            this.bind_hhhd = base.FindInChild<UISprite>("function/2btn_menu_bind/hhhd");
            NGUITools.SetActive(this.bind_hhhd, false);
            this.btn_dh = NGUITools.FindInChild<UIToggle>(base.gameObject, "function/3btn_menu_duihuan");
            this.btn_dh.startsActive = false;
            this.hhhd_dh = this.btn_dh.FindChild("hhhd");
            this.vip_hhhd = base.FindInChild<UISprite>("function/4btn_menu_vip/hhhd");
            NGUITools.SetActive(this.vip_hhhd, false);
            // The singleton sub-views take child objects of this prefab as their own, so they can
            // only be used after this Init.
            MallView.Instance.gameObject = NGUITools.FindChild(base.gameObject, "mall");
            MallView.Instance.gameObject.SetActive(false);
            ConversionView.Instance.gameObject = NGUITools.FindChild(base.gameObject, "duihuan");
            MallMainView.Instance.gameObject = base.FindChild("MallView");
            MallPuyView.Instance.gameObject = NGUITools.FindChild(base.gameObject, "buyMall");
            ConversionView.Instance.gameObject.SetActive(false);
            this.btn_bind.onStateChange = new UIToggle.OnStateChange(this.onToggleChange);
            this.btn_item.onStateChange = new UIToggle.OnStateChange(this.onToggleChange);
            this.btn_limit.onStateChange = new UIToggle.OnStateChange(this.onToggleChange);
            this.btn_dh.onStateChange = new UIToggle.OnStateChange(this.onToggleChange);
            this.btn_justice.onStateChange = new UIToggle.OnStateChange(this.onToggleChange);
            // In TW_CHECK mode only the item category stays visible and moves to the origin; the
            // OpenView overloads also force openType to Gift in that mode.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.btn_item.transform.localPosition = new Vector3(0f, 0f, 0f);
                this.btn_limit.SetActive(false);
                this.btn_bind.SetActive(false);
                this.btn_dh.SetActive(false);
            }
            // The bind-diamond category is hidden in every mode, even though StateChange can still
            // turn it on for BindDiamond.
            this.btn_bind.SetActive(false);
            base.transform.localPosition = Vector3.left * 20f;
        }

        /// <summary>
        /// Shared by all three top toggles. Off events are ignored, and UIToggle.current tells
        /// which toggle turned on.
        /// </summary>
        private void StateChange(bool b)
        {
            if (!b)
            {
                return;
            }
            if (UIToggle.current == this.tog_buyAndSell)
            {
                this.title.text = "拍卖行";
                this.function.SetActive(false);
                MallView.Instance.CloseView();
                ConversionView.Instance.CloseView();
                MallMainView.Instance.CloseView();
            }
            else if (UIToggle.current == this.tog_pay)
            {
                this.title.text = "充值";
                this.function.SetActive(false);
                // The stored view id is used once and then reset, so later pay-tab clicks open
                // MallMainView with 0.
                MallMainView.Instance.OpenView(this.m_ViewId);
                this.m_ViewId = 0;
                ConversionView.Instance.CloseView();
                MallView.Instance.CloseView();
            }
            else
            {
                this.title.text = "商城";
                this.function.SetActive(true);
                MallMainView.Instance.CloseView();
                MallMode.Instance.CheckVipRedPoint();
                MallMode.Instance.IsChangeList = false;
                // Gift, HotSell, Charge, BindDiamond and Credit each have their own toggle. Any
                // other value (Default, Vip_new, ActivityGiftBag, PaiMai, Exp) falls back to the
                // limit toggle. The BindDiamond and Credit branches also set the MallMode open
                // flags.
                if (this.openType == OpenType.Gift)
                {
                    this.btn_item.ForceSetValueTrue();
                }
                else if (this.openType == OpenType.HotSell)
                {
                    this.btn_limit.ForceSetValueTrue();
                }
                else if (this.openType == OpenType.Charge)
                {
                    this.btn_justice.ForceSetValueTrue();
                }
                else if (this.openType == OpenType.BindDiamond)
                {
                    this.btn_bind.ForceSetValueTrue();
                    MallMode.Instance.IsOpenVIP = true;
                }
                else if (this.openType == OpenType.Credit)
                {
                    this.btn_dh.ForceSetValueTrue();
                    MallMode.Instance.IsOpenCredit = true;
                }
                else
                {
                    this.btn_limit.ForceSetValueTrue();
                }
                // Runs only on the first mall-tab selection after OpenPushGoods.
                if (this.isPushGoods)
                {
                    this.isPushGoods = false;
                    MallMode.Instance.GetLimitGoods(MallMode.Instance.PushGoodsPage, MallMode.Instance.PushGoodsID);
                }
                // Fallback for when the forced toggle did not open MallView. Values without their
                // own category map to HotSell, so Exp (99) opens HotSell, the same category the
                // limit toggle shows.
                if (!MallView.Instance.IsOpened)
                {
                    OpenType shown = this.openType;
                    if (shown != OpenType.Gift && shown != OpenType.Charge && shown != OpenType.BindDiamond && shown != OpenType.Credit)
                    {
                        shown = OpenType.HotSell;
                    }
                    MallView.Instance.OpenViewForShop(shown);
                }
            }
        }

        /// <summary>
        /// Leaves openType unchanged, so after an earlier close it is Gift and the tab is chosen
        /// from type alone.
        /// </summary>
        public void InitOpenView(uint type = 1, int ViewId = 0)
        {
            this.m_type = type;
            this.m_ViewId = ViewId;
            this.OpenView();
        }

        private void onConversionChage(bool state)
        {
            if (state)
            {
                MallView.Instance.CloseView();
            }
        }

        /// <summary>
        /// Updates the money bar before anything else. Justice on shows justice and justice off
        /// shows honor; the exchange toggle shows honor whether it turns on or off. Only on-events
        /// then open MallView.
        /// </summary>
        private void onToggleChange(bool state)
        {
            if (UIToggle.current == this.btn_justice)
            {
                if (state)
                {
                    com.game.module.main.MoneyView.Instance.ShowJustice();
                }
                else
                {
                    com.game.module.main.MoneyView.Instance.ShowHonor();
                }
            }
            else if (UIToggle.current == this.btn_dh)
            {
                com.game.module.main.MoneyView.Instance.ShowHonor();
            }
            if (state)
            {
                MallMode.Instance.subType = this.subType;
                ConversionView.Instance.CloseView();
                MallView.Instance.gameObject.SetActive(true);
                // The first on-event after Init keeps a pending guide goods id and callback. Any
                // later one drops both, so a guided purchase applies only to the category chosen
                // at open.
                if (MallView.Instance.guideGoodsId != 0 && this.isTogInit)
                {
                    this.openShopViewcallback = null;
                    MallView.Instance.guideGoodsId = 0;
                }
                this.isTogInit = true;
                if (UIToggle.current == this.btn_item)
                {
                    MallView.Instance.OpenViewForShop(OpenType.Gift);
                }
                else if (UIToggle.current == this.btn_limit)
                {
                    MallView.Instance.OpenViewForShop(OpenType.HotSell);
                }
                else if (UIToggle.current == this.btn_justice)
                {
                    MallView.Instance.OpenViewForShop(OpenType.Charge);
                }
                else if (UIToggle.current == this.btn_bind)
                {
                    MallMode.Instance.IsOpenVIP = true;
                    MallView.Instance.OpenViewForShop(OpenType.BindDiamond);
                }
                else if (UIToggle.current == this.btn_dh)
                {
                    MallMode.Instance.IsOpenCredit = true;
                    MallView.Instance.OpenViewForShop(OpenType.Credit);
                }
            }
        }

        /// <summary>
        /// TW_CHECK overrides the requested type with Gift. The callback and red-tower flag are
        /// stored after base.OpenView, so code running during the open still sees their earlier
        /// values.
        /// </summary>
        public void OpenView(OpenType openType, byte subType, OpenShopViewCallBack callback, bool isredtowerview = false)
        {
            this.openType = openType;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.openType = OpenType.Gift;
            }
            this.subType = subType;
            base.OpenView();
            this.openShopViewcallback = callback;
            this.isredtowerview = isredtowerview;
        }

        /// <summary>
        /// Opens on the limit (HotSell) category with the given subType; the callback is left as it
        /// was.
        /// </summary>
        public void OpenLimitView(byte subType)
        {
            this.openType = OpenType.HotSell;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.openType = OpenType.Gift;
            }
            this.subType = subType;
            base.OpenView();
        }

        /// <summary>
        /// MallMode's push page number is cast straight to OpenType, so for example page 2 selects
        /// HotSell.
        /// </summary>
        public void OpenPushGoods()
        {
            this.isPushGoods = true;
            this.OpenView((OpenType)MallMode.Instance.PushGoodsPage, (StoreShopConst.StoreType)2);
        }

        /// <summary>
        /// Sets only openType; subType and the callback keep their earlier values.
        /// </summary>
        public void OpenView(OpenType openType, StoreShopConst.StoreType _conversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_ARENA)
        {
            this.openType = openType;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.openType = OpenType.Gift;
            }
            base.OpenView();
        }

        public void OpenView(OpenType openType, OpenShopViewCallBack callback)
        {
            this.openType = openType;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.openType = OpenType.Gift;
            }
            base.OpenView();
            this.openShopViewcallback = callback;
        }

        /// <summary>
        /// guide_to is parsed into integer rows. Only rows whose first value is 42, this panel's
        /// id, are used, and a later match overwrites an earlier one. For example, row [42,3,5]
        /// gives id 42, star 3, parm1 5 and leaves parm2 unchanged. With no matching row, id stays
        /// 0 and nothing opens.
        /// </summary>
        public void OpenViewByItemGoodsId(uint goodsid)
        {
            GuideSourceItemVO vo = new GuideSourceItemVO(0, 0);
            SysGuideProduct product = BaseDataMgr.instance.GetDataById<SysGuideProduct>(goodsid);
            if (product != null)
            {
                string str = product.guide_to;
                int[][] numArray = StringUtils.GetArrayStringToInt2(str);
                for (int num = 0; num < numArray.Length; num++)
                {
                    if (numArray[num][0] == 42)
                    {
                        vo.id = (uint)numArray[num][0];
                        vo.star = numArray[num][1];
                        if (numArray[num].Length > 2)
                        {
                            vo.parm1 = numArray[num][2];
                        }
                        if (numArray[num].Length > 3)
                        {
                            vo.parm2 = numArray[num][3];
                        }
                    }
                }
            }
            if (vo.id != 0)
            {
                // The guide panel gets a callback that looks up the limit goods on page parm1 for
                // goods 100242, the same id passed to the panel. It opens the purchase popup only
                // if that lookup returns goods.
                Singleton<global::CommonMode>.Instance.OpenGoodsGuidePanel((int)vo.id, new OpenShopViewCallBack(() =>
                {
                    PLimitGoods goods = MallMode.Instance.GetPLimitgoods((byte)vo.parm1, 100242u);
                    if (goods != null)
                    {
                        MallPuyView.Instance.OpenView(goods, (byte)vo.parm1);
                    }
                }), 100242u, vo);
            }
        }

        /// <summary>
        /// The pay tab's dot follows MallMode.ShowGetAwardTips.
        /// </summary>
        private void SetPayHHHD()
        {
            ExtendUtils.SetActive_EX(this.hhhd_pay.gameObject, MallMode.Instance.ShowGetAwardTips);
        }

        private void UpdateActionInfo()
        {
            Vector3 vector;
            vector = this.gameObject.transform.localPosition;
            this.gameObject.transform.localPosition = vector;
            // Requests auction password info from AuctionControl each time the window opens.
            Singleton<AuctionControl>.Instance.requestPswInfo(null);
        }

        /// <summary>
        /// Asset bundle loaded for this view's prefab.
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/Mall/MallShopView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsHideMainView
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.NORMAL;
            }
        }

        /// <summary>
        /// Returning false keeps the view alive after closing, so Init's lookups and the sub-view
        /// object bindings carry over to the next open.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Same id that IsOpen checks and that OpenViewByItemGoodsId matches in guide rows.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 42;
            }
        }

        /// <summary>
        /// Only Gift, HotSell, BindDiamond, Credit and Charge map to a category toggle; the other
        /// values are shown as HotSell by StateChange.
        /// </summary>
        public enum OpenType
        {
            Default = 0,
            Gift = 1,
            HotSell = 2,
            BindDiamond = 3,
            Credit = 4,
            Vip_new = 5,
            Charge = 6,
            ActivityGiftBag = 9,
            PaiMai = 10,
            Exp = 99
        }

        public enum SaleType
        {
            Vip = 10
        }
    }
}
