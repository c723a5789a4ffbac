using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.GoldHit
{
    /// <summary>
    /// The gold-hit screen. OpenFailPannel opens it on its fail panel (child "fail"), shown when
    /// the player dies on the way; timeOut says whether the run failed by running out of time.
    /// </summary>
    public class GoldHitMainView : BaseView<GoldHitMainView>
    {
        public bool timeOut;

        private GameObject failPanel;

        public override string url
        {
            get { return "UI/GoldHit/GoldHitMainView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            failPanel = FindChild("fail");
        }

        public void OpenFailPannel(bool timeOut)
        {
            this.timeOut = timeOut;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            failPanel.SetActive(true);
        }
    }
}
