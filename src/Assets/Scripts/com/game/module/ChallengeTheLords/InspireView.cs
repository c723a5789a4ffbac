using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ChallengeTheLords
{
    /// <summary>
    /// 鼓舞: the inspire popup of the lords challenge; its inspire button (btn_inspire) sends the
    /// inspire request (127_9).
    /// </summary>
    public class InspireView : BaseView<InspireView>
    {
        private Button btnInspire;

        public override string url
        {
            get { return "UI/ChallengeTheLords/InspireView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            btnInspire = FindInChild<Button>("btn_inspire");
            btnInspire.onClick = OnInspireClick;
        }

        private void OnInspireClick(GameObject go)
        {
            Singleton<ChallengeTheLordsControl>.Instance.SendInspireInfo();
        }
    }
}
