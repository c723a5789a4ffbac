/*
 * The auction house window, which hides the main view, shows money and has four tabs. Each tab is
 * backed by a sub-view singleton whose gameObject is a child of this window. All four toggles
 * share OnChangeTag, which uses UIToggle.current to find the tab that changed and opens or closes
 * its sub-view. OpenAuctionView stores a focus id and the starting tab index before opening. After
 * opening, the window requests password info, selects a tab and plays a sound, and closing or
 * clearing it also closes or clears every sub-view.
 */
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.sound;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionView : BaseView<AuctionView>
    {
        public override string url { get { return "UI/Mall/AuctionHouseView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }
        public override bool IsHideMainView { get { return true; } }
        public override bool IsShowMoney { get { return true; } }
        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.NORMAL;
            }
        }

        public override bool isDestroy { get { return false; } }
        private UIToggle toggleBuy;
        private UIToggle toggleSell;
        private UIToggle toggleBuyAdvance;
        private UIToggle toggleFocus;
        private Button psw;
        private int typeBuyIndex;

        protected override void Init()
        {
            toggleBuy = FindInChild<UIToggle>("menu/0");
            toggleSell = FindInChild<UIToggle>("menu/1");
            toggleBuyAdvance = FindInChild<UIToggle>("menu/2");
            toggleFocus = FindInChild<UIToggle>("menu/3");

            // One handler serves all four toggles. It tells them apart through UIToggle.current,
            // so it must not be called outside a toggle event.
            toggleFocus.onStateChange = 
            toggleBuy.onStateChange = 
            toggleBuyAdvance.onStateChange = 
            toggleSell.onStateChange = OnChangeTag;

            // The sub-views are given child objects of this window, so this must happen before any
            // tab can be switched on.
            Singleton<SubAuctionView>.Instance.gameObject = FindChild("auctionView");
            Singleton<SubSellView>.Instance.gameObject = FindChild("boothView");
            Singleton<SubGuildAuctionView>.Instance.gameObject = FindChild("guildAuctionView");
            Singleton<SubFocusOnView>.Instance.gameObject = FindChild("focusOnView");
            FindInChild<Button>("btn_close").onClick = OnClickClose;

            // The window is moved 20 units to the right.
            transform.localPosition = Vector3.right * 20f;
        }

        public override void RegisterUpdateHandler()
        {
            
        }

        public override void CancelUpdateHandler()
        {

        }

        public void OpenAuctionView(int typeIndex = 0,uint FocusId = 0)
        {
            this.FocusId = FocusId;
            Isinit = true;
            // An index of 458 is stored as 100, which OnChangeTag exempts from its range check.
            // Any other index is stored unchanged.
            switch (typeIndex)
            {
                case 458:
                    typeBuyIndex = 100;
                    break;
                default:
                    typeBuyIndex = typeIndex;
                    break;
            }

            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<AuctionControl>.Instance.requestPswInfo(null);
            switch (typeBuyIndex)
            {
                // An index of 401 selects the third menu toggle, which is bound to the guild
                // auction sub-view. Anything else selects the buy tab.
                case 401:
                    toggleBuyAdvance.ForceSetValueTrue();
                    break;
                default:
                    toggleBuy.ForceSetValueTrue();
                    break;
            }
            SoundMgr.Instance.PlayUIAudio("3030", 0.0f, false);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<SubAuctionView>.Instance.CloseView();
            Singleton<SubSellView>.Instance.CloseView();
            Singleton<SubGuildAuctionView>.Instance.CloseView();
            Singleton<SubFocusOnView>.Instance.CloseView();

            // Stops the sound started in HandleAfterOpenView.
            SoundMgr.Instance.Stop("3030");
        }

        /// <summary>
        /// Only the first selection of the buy tab after OpenAuctionView uses the index from it. Later
        /// selections restore the sub-view's curType. OpenAuctionView sets it back to true.
        /// </summary>
        private bool Isinit = true;
        uint FocusId;
        public bool IsOpen
        {
            get
            {
                // Asks the level-limit manager whether entry 401, the same id as panelID, is open.
                return OpenLevelLimitManager.CheckOpenState(401);
            }
        }
        public override int panelID
        {
            get
            {
                return 401;
            }
        }

        private void OnChangeTag(bool state)
        {
            if (UIToggle.current == toggleBuy)
            {
                if (state)
                {
                    // Out-of-range indices fall back to 0, except 100. With typeInfo.Count 6,
                    // index 4 is kept and index 5 becomes 0.
                    typeBuyIndex = Isinit ? typeBuyIndex : Singleton<SubAuctionView>.Instance.curType;
                    Isinit = false;
                    if (typeBuyIndex > Singleton<SubAuctionView>.Instance.typeInfo.Count - 2 && typeBuyIndex != 100)
                        typeBuyIndex = 0; 
                    Singleton<SubAuctionView>.Instance.OpenView(typeBuyIndex, FocusId);
                }
                else
                {
                    Singleton<SubAuctionView>.Instance.CloseView();
                }
            }
            else if (UIToggle.current == toggleSell)
            {
                if (state)
                {
                    Singleton<SubSellView>.Instance.OpenView();
                }
                else
                {
                    Singleton<SubSellView>.Instance.CloseView();
                }
            }
            else if (UIToggle.current == toggleBuyAdvance)
            {
                if (state)
                {
                    Singleton<SubGuildAuctionView>.Instance.OpenView();
                }
                else
                {
                    Singleton<SubGuildAuctionView>.Instance.CloseView();
                }
            }
            else if (UIToggle.current == toggleFocus)
            {
                if (state)
                {
                    Singleton<SubFocusOnView>.Instance.OpenView();
                }
                else
                {
                    Singleton<SubFocusOnView>.Instance.CloseView();
                }
            }
        }

        public override void Clear()
        {
            // The base view is cleared first, then each sub-view singleton.
            base.Clear();
            Singleton<SubAuctionView>.Instance.Clear();
            Singleton<SubSellView>.Instance.Clear();
            Singleton<SubGuildAuctionView>.Instance.Clear();
            Singleton<SubFocusOnView>.Instance.Clear();
        }
    }
}
