using com.game.module.test;

namespace Com.Game.Module.TeamCopy
{
    /// <summary>
    /// 匹配中: shown while the team dungeon match (49_2) runs; the match result (49_4) closes it.
    /// The cancel button asks the server to stop matching (its reply 49_3 ends the match).
    /// </summary>
    public class TeamCopyMatchView : BaseView<TeamCopyMatchView>
    {
        private Button btn_cancel;

        public override string url
        {
            get { return "UI/TeamCopy/TeamCopyMatchView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            btn_cancel = FindInChild<Button>("btn_cancel");
            btn_cancel.onClick = OnCancelClick;
        }

        private void OnCancelClick(UnityEngine.GameObject go)
        {
            Singleton<TeamCopyMode>.Instance.CancelMatch();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated += OnModeUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated -= OnModeUpdated;
        }

        /// <summary>
        /// Code 3: the match was cancelled.
        /// </summary>
        private void OnModeUpdated(object sender, int code)
        {
            if (code == 3)
            {
                CloseView();
            }
        }
    }
}
