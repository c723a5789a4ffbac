/*
 * Shows the player's liveness with one button. Opening it sends `Sen_8_80`, and the labels are
 * filled only when `HangUpMode` answers with `UPDATE_INFO`. The button opens the hang-up view when
 * liveness is above zero, or the experience view otherwise, and closes this one either way.
 */
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.HangUp
{
    public class HangUpTipsView : BaseView<HangUpTipsView>
    {
        public override string url { get { return "UI/HangUp/HangUpTipsView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool IsHideMainView { get { return true; } }
        public override ShowTweenType isShowTween { get { return ShowTweenType.NORMAL; } }

        UILabel lab_num;
        Button btn_go;
        protected override void Init()
        {
            lab_num = FindInChild<UILabel>("lab_num");
            btn_go = FindInChild<Button>("btn_go");
            // Checks the cached liveness at click time, so it may act before the reply has updated
            // it.
            btn_go.onClick = delegate
            {
                if (Singleton<HangUpMode>.Instance.liveness > 0)
                {
                    Singleton<HangUpMainView>.Instance.OpenView();
                }
                else
                {
                    Singleton<ExperienceView>.Instance.OpenView();
                }
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<HangUpControl>.Instance.Sen_8_80();
        }

        /// <summary>
        /// Chooses the caption for positive liveness or for zero, matching the click rule in
        /// `Init`.
        /// </summary>
        private void UpdateInfo()
        {
            uint num = Singleton<HangUpMode>.Instance.liveness;
            lab_num.text = num.ToString();
            string str = num > 0 ? "前往" : "获取活跃度";
            btn_go.label.text = str;
        }

        protected override void HandleBeforeCloseView()
        {

        }
        public override void RegisterUpdateHandler()
        {
            Singleton<HangUpMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<HangUpMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Reacts only to `UPDATE_INFO` from `HangUpMode`; other codes leave the labels unchanged.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<HangUpMode>.Instance)
            {
                if (code == Singleton<HangUpMode>.Instance.UPDATE_INFO)
                {
                    UpdateInfo();
                }
            }
        }
    }
}
