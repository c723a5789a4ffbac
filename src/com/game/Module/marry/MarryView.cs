/*
 * Hosts the marriage window as a tabbed panel over four subviews, info, wish, box and ring, each a
 * singleton whose gameObject Init points at a child of this window. OpenTheView records which tab
 * to show. After the window opens, it sends Request_152_1 and ticks that tab's toggle, whose state
 * change opens the chosen subview and closes the other three. Closing the window closes all four
 * subviews.
 */
namespace com.game.module.marry
{
    using com.game.module.test;
    using UnityEngine;

    public class MarryView : BaseView<MarryView>
    {
        /// <summary>
        /// Starts as OpenType.Info, so a plain OpenView call keeps whichever tab OpenTheView last
        /// requested, or Info if none was requested.
        /// </summary>
        private OpenType curType;
        private global::Button btn_close;
        private UIToggle tog_box;
        private UIToggle tog_info;
        private UIToggle tog_ring;
        private UIToggle tog_wish;

        protected override void HandleAfterOpenView()
        {
            com.game.module.test.Singleton<MarryControl>.Instance.Request_152_1();
            // Ticking a toggle is what opens the subview, through OnStateChange; an OpenType
            // outside the four cases ticks nothing.
            switch (this.curType)
            {
                case OpenType.Info:
                    this.tog_info.value = true;
                    break;

                case OpenType.wish:
                    this.tog_wish.value = true;
                    break;

                case OpenType.box:
                    this.tog_box.value = true;
                    break;

                case OpenType.ring:
                    this.tog_ring.value = true;
                    break;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Each subview singleton is closed before the window closes, whichever tab was active.
            com.game.module.test.Singleton<MarryInfoView>.Instance.CloseView();
            com.game.module.test.Singleton<MarryBoxView>.Instance.CloseView();
            com.game.module.test.Singleton<MarryRingView>.Instance.CloseView();
            com.game.module.test.Singleton<MarryWishView>.Instance.CloseView();
        }

        protected override void Init()
        {
            base.Init();
            this.btn_close = base.FindInChild<global::Button>("btn_close");
            this.tog_info = base.FindInChild<UIToggle>("toggles/ckb_info");
            this.tog_box = base.FindInChild<UIToggle>("toggles/ckb_box");
            this.tog_ring = base.FindInChild<UIToggle>("toggles/ckb_ring");
            this.tog_wish = base.FindInChild<UIToggle>("toggles/ckb_wish");
            // Each subview singleton is pointed at one child object of this window, which ties the
            // four tabs' content to this panel's hierarchy.
            com.game.module.test.Singleton<MarryInfoView>.Instance.gameObject = base.FindChild("info");
            com.game.module.test.Singleton<MarryWishView>.Instance.gameObject = base.FindChild("wish");
            com.game.module.test.Singleton<MarryBoxView>.Instance.gameObject = base.FindChild("box");
            com.game.module.test.Singleton<MarryRingView>.Instance.gameObject = base.FindChild("ring");
            // One handler serves all four toggles and tells them apart through UIToggle.current.
            this.tog_info.onStateChange = this.tog_box.onStateChange = this.tog_ring.onStateChange = this.tog_wish.onStateChange = new UIToggle.OnStateChange(this.OnStateChange);
        }

        private void OnStateChange(bool b)
        {
            // Only the toggle turning on acts; the one turning off is ignored, because the newly
            // ticked toggle's branch already closes every other subview.
            if (b)
            {
                if (UIToggle.current == this.tog_info)
                {
                    // Each branch opens exactly one subview and closes the other three, so this
                    // handler leaves at most one tab's content open.
                    com.game.module.test.Singleton<MarryInfoView>.Instance.OpenView();
                    com.game.module.test.Singleton<MarryBoxView>.Instance.CloseView();
                    com.game.module.test.Singleton<MarryRingView>.Instance.CloseView();
                    com.game.module.test.Singleton<MarryWishView>.Instance.CloseView();
                }
                else if (UIToggle.current == this.tog_wish)
                {
                    com.game.module.test.Singleton<MarryInfoView>.Instance.CloseView();
                    com.game.module.test.Singleton<MarryBoxView>.Instance.CloseView();
                    com.game.module.test.Singleton<MarryRingView>.Instance.CloseView();
                    com.game.module.test.Singleton<MarryWishView>.Instance.OpenView();
                }
                else if (UIToggle.current == this.tog_box)
                {
                    com.game.module.test.Singleton<MarryInfoView>.Instance.CloseView();
                    com.game.module.test.Singleton<MarryBoxView>.Instance.OpenView();
                    com.game.module.test.Singleton<MarryRingView>.Instance.CloseView();
                    com.game.module.test.Singleton<MarryWishView>.Instance.CloseView();
                }
                else if (UIToggle.current == this.tog_ring)
                {
                    com.game.module.test.Singleton<MarryInfoView>.Instance.CloseView();
                    com.game.module.test.Singleton<MarryBoxView>.Instance.CloseView();
                    com.game.module.test.Singleton<MarryRingView>.Instance.OpenView();
                    com.game.module.test.Singleton<MarryWishView>.Instance.CloseView();
                }
            }
        }

        /// <summary>
        /// The tab is stored before opening because HandleAfterOpenView reads curType to pick the
        /// toggle.
        /// </summary>
        public void OpenTheView(OpenType type)
        {
            this.curType = type;
            base.OpenView();
        }

        public override string url
        {
            get
            {
                return "UI/Marry/MarryView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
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

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        /// <summary>
        /// The values are explicit, and the switch in HandleAfterOpenView has a case for each of
        /// them.
        /// </summary>
        public enum OpenType
        {
            Info = 0,
            box = 1,
            ring = 2,
            wish = 3
        }
    }
}
