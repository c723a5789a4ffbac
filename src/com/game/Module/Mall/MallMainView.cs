/*
 * The mall's payment window, built on BaseView, with pay tabs that drive the separate PayView
 * singleton. Init finds the tabs, clones the pay tab into a second pay tab and maps tabs to
 * pay-mode codes in modeDic from GameConfig. After each open, the pay-mode code of the pay tab is
 * stored in the static currSelectPayMode, PayView is opened or refreshed, and toggle changes
 * switch PayView between pay modes or close it for the first-pay tab. MallMode data events refresh
 * tips and close the window when the first-pay reward updates, and closing may open a gift or
 * limited-shop view in turn.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.module.login;
using System.Collections.Generic;
using Com.Game.Module.GoodsLimitsShop;

namespace com.game.module.Mall
{
	class MallMainView : BaseView<MallMainView>
	{
        public UIToggle btn_pay;
        public UIToggle btn_firstpay;
        public UIToggle btn_otherPay;
        private UIGrid grid;
		public override bool IsLazyUI
		{ 
			get{return true;}
		}
		
		public override void Destroy()
		{
            // PayView is a separate singleton, so it is cleared here along with this view.
            Singleton<PayView>.Instance.Clear();
		}

        /// <summary>
        /// Read only in Init to pick the starting tab.
        /// </summary>
        private OpenType openType = OpenType.FirstPay;
        private UISprite hhhd_firstpay;
        public enum OpenType
        {
            Pay,
            FirstPay,
            onlyPay
        }

		protected override void Init()
		{
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "function/grid");
            btn_firstpay = NGUITools.FindInChild<UIToggle>(grid.gameObject, "0btn_menu_firstpay");
            btn_pay = NGUITools.FindInChild<UIToggle>(grid.gameObject, "1btn_menu_chongzhi");
            btn_pay.SetActive(false);
            // The second pay tab is a copy of btn_pay under the same parent; it gets its own
            // pay-mode code in initPayTab.
            btn_otherPay = NGUITools.AddChild(btn_pay.transform.parent.gameObject, btn_pay.gameObject).GetComponent<UIToggle>();
            // Hands the "pay" child to PayView before any call that opens or refreshes it.
            Singleton<PayView>.Instance.gameObject = FindChild("pay");
            btn_pay.SetActive(Singleton<LoginMode>.Instance.PaymentOpened);
            initPayTab();
            switch (openType)
			{
				case OpenType.FirstPay:
				    // If the first-pay tab is not active in the hierarchy, the pay tab is marked
				    // to start active instead.
				    if (btn_firstpay.gameObject.activeInHierarchy)
				        btn_firstpay.value = true;
				    else
				        btn_pay.startsActive = true;
				    break;
			case OpenType.Pay:
				case OpenType.onlyPay:
				btn_pay.value = true;
				break;
			}

            btn_pay.SetActive(false);
		    btn_firstpay.SetActive(false);
        }

        /// <summary>
        /// Sub-page index passed to PayView.OpenView; reset to 0 once used by a toggle or on close.
        /// </summary>
        private int subView;
        public void OpenView(int subView)
        {
            this.subView = subView;
            OpenView();
        }
        public void SetFirstPayText(string text)
        {
            var labels = btn_firstpay.GetComponentsInChildren<UILabel>();
            foreach (var lab in labels)
            {
                lab.text = text;
            }
        }
        /// <summary>
        /// Maps each pay tab to the pay-mode code stored into currSelectPayMode when it is chosen.
        /// </summary>
        private Dictionary<UIToggle, int> modeDic = new Dictionary<UIToggle, int>();
        private void initPayTab()
        {
            btn_pay.SetActive(false);
            btn_otherPay.SetActive(false);
            ////初始化充值模式
            if (GameConfig.Money_Pay_MODE == 1000)
            {
                switch (GameConfig.G_PAY_MODE)
                {
                    case GOOGLE_PAY_MODE.Contain_Other:
                        modeDic.Add(btn_pay, GameConfig.Money_Pay_MODE);
                        modeDic.Add(btn_otherPay, 1200);
                        break;
                    case GOOGLE_PAY_MODE.NORMAL:
                        modeDic.Add(btn_pay, 1000);
                        break;
                    case GOOGLE_PAY_MODE.ONLY_OTHER:
                        modeDic.Add(btn_pay, 1200);
                        break;
                }
            }
            else
            {
                modeDic.Add(btn_pay, GameConfig.Money_Pay_MODE);
            }
        }
        /// <summary>
        /// Static, so the last chosen pay-mode code can be read without this view.
        /// </summary>
        public static int currSelectPayMode = 0;
        public void ShowTips()
        {
        }
        protected override void HandleAfterOpenView()
        {
            // Each open starts from btn_pay's mode code, whichever tab was last chosen.
            currSelectPayMode = modeDic[btn_pay];
            if (!Singleton<PayView>.Instance.IsOpened)
                Singleton<PayView>.Instance.OpenView(subView);
            else
                Singleton<PayView>.Instance.updateView();
            btn_pay.onStateChange = onToggleChange;
            btn_firstpay.onStateChange = onToggleChange;
            btn_otherPay.onStateChange = onToggleChange;

            // When isGetFirstPay is 3 the first-pay tab is removed, the grid closes the gap and
            // the pay tab is selected.
            if (Singleton<MallMode>.Instance.isGetFirstPay == 3)
			{
                btn_firstpay.SetActive(false);
				grid.Reposition();
				btn_pay.value = true;
			}

            if (Singleton<MallMode>.Instance.isPay)
            {
                // The pay tab is selected after a 0.1 second delay rather than at once.
                vp_Timer.In(0.1f, () =>
                {
                    btn_pay.value = true;
                });
            }
            ShowTips();
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
        }

        public override void CloseView()
        {
            subView = 0;
            // Resets MallMode.isPay so the next open does not force the pay tab.
            Singleton<MallMode>.Instance.isPay = false;
            Singleton<PayView>.Instance.CloseView();
            base.CloseView();
        }

		public override void RegisterUpdateHandler()
		{
			Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated(object sender, int code)
		{
            if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_REWARD || code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_INFO)
            {
                ShowTips();
            }
			// A first-pay reward update also closes the window, after the tips refresh above.
			if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_REWARD)
			{	
				CloseView();
			}
		}

        private void onCloseClick(GameObject go)
        {
            CloseView();
            //100元礼包
            if (Singleton<Com.Game.Module.Activity.ActivityMode>.Instance.firsthundredGift&& Singleton<Com.Game.Module.Activity.ActivityMode>.Instance.hundredGift != null)
            {
                Singleton<GoodsLimitsShopMode>.Instance.canShow = false;
                Singleton<Com.Game.Module.Activity.ActivityMode>.Instance.firsthundredGift = false;
                Singleton<Com.Game.Module.Activity.HundredGiftView>.Instance.OpenView();
                return;
            }
            else if (Singleton<GoodsLimitsShopMode>.Instance.canShow && Singleton<MallMode>.Instance.IsPay)
            {
                Singleton<GoodsLimitsShopView>.Instance.OpenView();
                Singleton<GoodsLimitsShopMode>.Instance.canShow = false;
            }
            Singleton<MallMode>.Instance.IsPay = false;
        }

        private void onToggleChange(bool state)
        {
             // Only the tab turning on acts; UIToggle.current is the toggle firing this event.
             if (state)
             {
                 if (UIToggle.current == btn_pay || UIToggle.current == btn_otherPay)
                {
                    currSelectPayMode = modeDic[UIToggle.current];
                    if (!Singleton<PayView>.Instance.IsOpened)
                    {
                        Singleton<PayView>.Instance.OpenView(subView);
                        // The sub-page is used once, so later tab switches open PayView at page 0.
                        subView = 0;
                    }
                    else
                        Singleton<PayView>.Instance.updateView();
                }
                else if (UIToggle.current == btn_firstpay)
                {
                    // The first-pay tab is a separate page, so PayView is hidden while it is
                    // selected.
                    Singleton<PayView>.Instance.CloseView();
                }
            }
        }

        public void OpenView(OpenType openType)
        {
            Singleton<MallShopView>.Instance.InitOpenView(4, 0);
        }

		public void PaySelectViewOpenPay()
        {
			// openType is read only in Init, so it sets the starting tab only when Init runs after
			// this call.
			openType = OpenType.Pay;
            OpenView();
        }

	}
}
