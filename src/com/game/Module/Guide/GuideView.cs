using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Guide
{
    /// <summary>
    /// 指引界面: an arrow at the guided widget with the tip text beside it, or the tip alone. The
    /// guided widget is clicked through GuideScriptManager, which closes this view.
    /// </summary>
    public class GuideView : BaseView<GuideView>
    {
        private UILabel labTip;
        private GameObject arrow;

        private Transform target;
        private string tip;
        private int guideId;
        private vp_Timer.Callback clickCallback;

        /// <summary>
        /// Main screen buttons flying to their place while a guide points at them, with the local
        /// position they end at.
        /// </summary>
        public Dictionary<GameObject, Vector3> moveButtons = new Dictionary<GameObject, Vector3>();

        public override string url
        {
            get { return "UI/Guide/GuideView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool IsCloseCantrol
        {
            get { return false; }
        }

        protected override void Init()
        {
            labTip = FindInChild<UILabel>("tip/label");
            arrow = FindChild("arrow");
        }

        /// <summary>
        /// Shows tip at target (null: the tip alone). clickCallback runs when the tip itself is
        /// clicked.
        /// </summary>
        public void OpenGuide(Transform target, string tip, vp_Timer.Callback clickCallback = null, int guideId = 0)
        {
            this.target = target;
            this.tip = tip;
            this.clickCallback = clickCallback;
            this.guideId = guideId;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<GuideModel>.Instance.CurGuideId = guideId;
            labTip.text = tip ?? string.Empty;
            arrow.SetActive(target != null);
            if (target != null)
            {
                arrow.transform.position = target.position;
            }
            FindInChild<UIWidgetContainer>("tip").onClick = OnTipClick;
            Singleton<GuideModel>.Instance.IsShowGuide = true;
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GuideModel>.Instance.IsShowGuide = false;
        }

        private void OnTipClick(GameObject go)
        {
            if (clickCallback != null)
            {
                clickCallback();
            }
        }

        /// <summary>
        /// The widget the open guide points at, null when none.
        /// </summary>
        public Transform GetGuideItemTf()
        {
            return IsOpened ? target : null;
        }

        /// <summary>
        /// Where a moving main screen button ends; Vector3.zero for a button that does not move.
        /// </summary>
        public Vector3 GetOriginalPos(GameObject go)
        {
            Vector3 pos;
            return moveButtons.TryGetValue(go, out pos) ? pos : Vector3.zero;
        }
    }
}
