/*
 * Runs a top-layer loading panel with a progress slider and an icon whose sprite name is passed
 * in. OpenView(string) stores that name, hides the previous full-screen UI and opens the view.
 * After opening, the slider and icon are hidden, and a 0.3 s timer shows them again; if the view
 * is still open, it also sets the icon sprite and replays its scale tween. Callers report progress
 * through UpdateSlider. PlayerCloseAnimation fills the slider to 1 over 0.2 s of real time, plays
 * the "on" clip and closes after 2 s, and CloseView resets the slider and restores the previous
 * full-screen UI.
 */
using com.game.module.test;
using Assets.Scripts.com.game.utils;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    public class CopyEnterView : BaseView<CopyEnterView>
    {
        private string effect;
        private UISprite icon;
        private TweenScale tween;
        public UISlider slider;
        /// <summary>
        /// Set by PlayerCloseAnimation and cleared on open and before close; the fill coroutine
        /// stops as soon as it is false.
        /// </summary>
        private bool isClosing;
        private Animation LoadAnimation;

        public override string url
        {
            get
            {
                return "UI/Copy/CopyEnterView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override global::Priority Priority
        {
            get
            {
                return global::Priority.fastUI;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public void OpenView(string effect)
        {
            this.effect = effect;
            this.OpenView();
        }

        protected override void Init()
        {
            this.LoadAnimation = base.FindInChild<Animation>("window/10473");
            this.icon = base.FindInChild<UISprite>("window/10473/effect/UI2_0/icon");
            NGUITools.SetLayer(this.icon.gameObject, LayerMask.NameToLayer("TopUI"));
            this.tween = NGUITools.FindInChild<TweenScale>(this.icon.gameObject, null);
            this.slider = base.FindInChild<UISlider>("window/10473/effect/jindutiao");
            this.UpdateSlider(0f);
        }

        /// <summary>
        /// Resets the slider so the next opening starts empty; ShowPrevFullUI pairs with
        /// HidePrevFullUI in OpenView.
        /// </summary>
        public override void CloseView()
        {
            this.UpdateSlider(0f);
            ViewManager.ShowPrevFullUI();
            base.CloseView();
        }

        public override void OpenView()
        {
            this.isClosing = false;
            ViewManager.HidePrevFullUI();
            base.OpenView();
        }

        public void UpdateSlider(float value)
        {
            if (this.slider != null)
            {
                this.slider.value = value;
            }
        }

        protected override void HandleAfterOpenView()
        {
            GameUtils.AdjustTimeScale(1f);
            base.HandleAfterOpenView();
            NGUITools.SetActive(this.icon, false);
            base.gameObject.SetActive(true);
            this.UpdateSlider(0f);
            this.slider.SetActive(false);
            // The slider is re-shown even if the view closed during the delay; the IsOpened check
            // only guards the icon.
            vp_Timer.In(0.3f, delegate
            {
                this.slider.SetActive(true);
                if (base.IsOpened)
                {
                    this.icon.spriteName = this.effect;
                    this.tween.Replay(true);
                    NGUITools.SetActive(this.icon, true);
                }
            }, null); 
        }

        private IEnumerator UpdateSilderValue()
        {
            if (this.slider == null)
            {
                yield break;
            }
            // The start is clamped to [0,1] and the gap to 1 is filled linearly. For example, from
            // 0.6 after 0.1 s the value is 0.6 + 0.4 * 0.1 / 0.2 = 0.8, and past 0.2 s it snaps to
            // 1.
            float num = this.slider.value;
            float remainValue = 0f;
            if (num > 1f)
            {
                num = 1f;
            }
            if (num < 0f)
            {
                num = 0f;
            }
            remainValue = 1f - num;
            // Real time, so the fill does not depend on the time scale.
            float time = Time.realtimeSinceStartup;
            float totalTime = 0.2f;
            // If isClosing is cleared first, the loop exits and leaves the slider where it was.
            while (this.isClosing)
            {
                float passTime = Time.realtimeSinceStartup - time;
                if (passTime > totalTime)
                {
                    this.UpdateSlider(1f);
                    yield break;
                }
                float value = num + remainValue * passTime / totalTime;
                this.UpdateSlider(value);
                yield return null;
            }
            yield break;
        }

        public void PlayerCloseAnimation()
        {
            this.isClosing = true;
            CoroutineManager.StartCoroutine(this.UpdateSilderValue(), true);
            if (this.LoadAnimation != null)
            {
                this.LoadAnimation.Play("on");
            }
            // The IsOpened check avoids a second CloseView if the view already closed within the 2
            // s.
            vp_Timer.In(2f, delegate
            {
                if (base.IsOpened)
                {
                    this.CloseView();
                }
            }, null);
        }

        protected override void HandleBeforeCloseView()
        {
            this.isClosing = false;
            base.HandleBeforeCloseView();
        }
    }
}
