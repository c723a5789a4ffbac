/*
 * A top-layer mask that remembers which GameObject asked for it, so only that caller can close it
 * through CloseView(GameObject). It also closes itself ten seconds after each open, and it stays
 * loaded between opens because isDestroy is false.
 */
using System;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Com.Game.Module.Waiting
{
    public class TopMaskView : BaseView<TopMaskView>
    {
        public TopMaskView()
        {

        }

        private GameObject maskPanel;
		
		public override string url
        {
            get { return "UI/Waiting/TopMaskView.assetbundle"; }
		}

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        public override bool waiting
        {
            get { return false; }
        }

        public void OpenView(GameObject go)
        {
            // The owner is stored before opening so that a later CloseView(go) can compare against
            // it.
            this.maskPanel = go;
            this.OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            vp_Timer.In(10, () => { this.CloseView(); });
        }
        public void CloseView(GameObject go)
        {
            // Calls from any other GameObject are ignored, so one caller cannot remove a mask
            // another still needs.
            if (this.maskPanel == go)
            {
                this.CloseView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // The owner is cleared on every close, including the timed one, so a later close from
            // the old caller does nothing.
            this.maskPanel = null;
        }
    }
}
