/*
 * Shows two sliding panels on the high UI layer during story cutscenes, with a skip button that
 * calls StoryActionMgr.SkipCG. Show stores the slide-in and slide-out times and opens the view.
 * Opening plays both tweens forward and reveals the skip button once the slide-in ends. Hide plays
 * them backward and closes the view once the slide-out ends. A single timerId is shared, so each
 * new timer first cancels the pending one.
 */
using UnityEngine;
using com.game.module.test;
using com.game.utils;

namespace Com.Game.Module.Story
{
    public class BlackSlideStoryView : BaseView<BlackSlideStoryView>
    {
        private Button btn_skip;
        private TweenPosition tw1;
        private TweenPosition tw2;
        private float showTime;
        private float hideTime;
        private int timerId;

        public override string url
        {
            get
            {
                return "UI/Story/BlackSlideStoryView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override bool IsCloseCantrol
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            btn_skip = FindInChild<Button>("skip");
            btn_skip.onClick = OnSkip;
            tw1 = FindInChild<TweenPosition>("slide1/bg");
            tw2 = FindInChild<TweenPosition>("slide2/bg");
        }

        /// <summary>
        /// Disabling the button stops repeated taps from calling SkipCG again. It is enabled again
        /// on the next open.
        /// </summary>
        private void OnSkip(GameObject go)
        {
            StoryActionMgr.Instance.SkipCG();
            btn_skip.isEnabled = false;
        }

        public void Show(float showTime, float hideTime)
        {
            // Calls made while the view is already open are ignored and keep the earlier times.
            if (!IsOpened)
            {
                this.showTime = showTime;
                this.hideTime = hideTime;

                // Zero times become 0.01 seconds. Negative values are kept as given.
                if (this.showTime == 0)
                {
                    this.showTime = 0.01f;
                }

                if (this.hideTime == 0)
                {
                    this.hideTime = 0.01f;
                }
                OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            btn_skip.isEnabled = true;

            base.HandleAfterOpenView();

            btn_skip.SetActive(false);
            tw1.duration = tw2.duration = showTime;
            tw1.Replay(true);
            tw2.Replay(true);

            CancelTimerId();

            // Shows the skip button 0.1 seconds after the slide-in ends. The view is destroyed on
            // close, so the gameObject check skips the call if it is gone.
            timerId = vp_Timer.In(showTime + 0.1f, delegate()
            {
                if (gameObject)
                {
                    btn_skip.SetActive(true);
                }
            });
        }

        private void CancelTimerId()
        {
            if (timerId != 0)
            {
                vp_Timer.CancelById(timerId);
                timerId = 0;
            }
        }

        public void Hide()
        {
            // Cancelling the pending timer stops the skip button from reappearing during the
            // slide-out. The view closes 0.1 seconds after the slide-out ends.
            if (IsOpened)
            {
                tw1.duration = tw2.duration = hideTime;
                tw1.Replay(false);
                tw2.Replay(false);
                btn_skip.SetActive(false);

                CancelTimerId();

                btn_skip.isEnabled = false;

                timerId = vp_Timer.In(hideTime + 0.1f, delegate()
                {
                    CloseView();
                });
            }
        }
    }
}
