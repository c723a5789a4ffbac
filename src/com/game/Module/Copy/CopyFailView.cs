using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本失败. Opened by CopyControl.OpenCopyFailView: type 1 the guarded target was lost,
    /// 2 the player died. Its exit button takes the player back to the city.
    /// </summary>
    public class CopyFailView : BaseView<CopyFailView>
    {
        public int type;
        public int param;

        private Button btn_exit;

        public override string url
        {
            get { return "UI/Copy/CopyFailView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            btn_exit = FindInChild<Button>("panel/button_exit");
            btn_exit.onClick = OnExit;
        }

        public void OpenView(int type, int param)
        {
            this.type = type;
            this.param = param;
            base.OpenView();
        }

        private void OnExit(GameObject go)
        {
            ReviveReturnCity();
        }

        /// <summary>
        /// 回城复活: leaves the copy.
        /// </summary>
        public void ReviveReturnCity()
        {
            CloseView();
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }
    }
}
