/*
 * Shows a tip containing a text string near the point that was clicked. openView stores the text,
 * the popup rule and the click position before base.OpenView runs. HandleAfterOpenView fills the
 * label and shows the close button only under B_ManualRule. It then starts a coroutine that moves
 * the close button to the background's top-right corner and calls SelfAdaptive. Tapping either the
 * mask or the close button closes the tip.
 */
using System.Collections;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Tips
{
    class TextTipsView : BaseView<TextTipsView>
    {
        public override string url
        {
            get { return "UI/Tips/TextTips/TextTipsView.assetbundle"; }
        }

        private UILabel lblContent;
        private Button btnClose;
        /// <summary>
        /// The layer is held in a field, but nothing shown here changes it from TopUILabyer.
        /// </summary>
        private ViewLayer _layerType = ViewLayer.TopUILabyer;
        private UISprite tipsbg;

        /// <summary>
        /// Filled by openView and copied into the label only after the view opens, so the text must
        /// be set before opening.
        /// </summary>
        private string content = string.Empty;

        public override ViewLayer layerType
        {
            get
            {
                return _layerType;
            }
        }

        public override bool IsAdaptive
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
                return ShowTweenType.ALPHA;
            }
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject e)
            {
                CloseView();
            };

            lblContent = FindInChild<UILabel>("content");
            btnClose = FindInChild<Button>("btn_close");
            tipsbg = FindInChild<UISprite>("background");
            btnClose.onClick += delegate
            {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            lblContent.text = content;
            // The close button appears only for the manual rule. Under the other rules it stays
            // hidden.
            btnClose.SetActive(popupRule == Com.Game.Module.Tips.PopupRule.B_ManualRule);

            CoroutineManager.StartCoroutine(this.DelayAdaptive(), true);
        }

        private IEnumerator DelayAdaptive()
        {
            // Pauses once before reading the background size. The following check stops the
            // coroutine if the view was destroyed or closed in the meantime.
            yield return 1;

            if (gameObject == null || !IsOpened)
            {
                yield break;
            }

            // The offsets use NGUI's integer widget size. A 300x200 background puts the button at
            // (137, 85, 0), because 300/2-13 = 137 and 200/2-15 = 85.
            btnClose.transform.localPosition = new Vector3(tipsbg.width / 2 - 13, tipsbg.height / 2 - 15,0f);

            SelfAdaptive();
        }

        public void openView(string text, Com.Game.Module.Tips.PopupRule rule, float clickX = 0f, float clickY = 0f)
        {
            this.popupRule = rule;
            content = text;
            // The click position is stored before base.OpenView, so the position and the rule are
            // in place when HandleAfterOpenView runs.
            SetClickWorldPos(clickX, clickY);
            base.OpenView();
        }

        /// <summary>
        /// The panel size reported to the base view is the background sprite's size, not the
        /// label's.
        /// </summary>
        public override float GetPanelWidth()
        {
            return tipsbg.width;
        }

        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }
    }
}
