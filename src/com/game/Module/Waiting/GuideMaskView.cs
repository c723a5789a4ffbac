/*
 * A top-layer guide mask, loaded from the same asset bundle as TopMaskView but with its root
 * renamed so the two objects can be told apart. Open and close are guarded by IsOpened, so
 * repeated calls do nothing, and every open schedules a close five seconds later.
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
    public class GuideMaskView : BaseView<GuideMaskView>
    {
        public GuideMaskView()
        {

        }
		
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
            get { return true; }
        }

        public override bool IsCloseCantrol
        {
            get { return false; }
        }

        protected override void Init()
        {
            base.Init();
            // Init runs the base setup first, so the root object exists before it is renamed.
            gameObject.name = "TopMaskView_GuideMaskView";
        }

        public override void OpenView()
        {
            if (!IsOpened)
            {
                base.OpenView();
            }
        }

        public override void CloseView()
        {
            if (IsOpened)
            {
                base.CloseView();
            }
        }
        protected override void HandleAfterOpenView()
        {
            // If the view was already closed by hand when this fires, the IsOpened guard in
            // CloseView makes it do nothing.
            vp_Timer.In(5, () => { this.CloseView(); });
        }
    }
}
