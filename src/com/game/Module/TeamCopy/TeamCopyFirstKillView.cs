using com.game.module.test;
using Proto;

namespace Com.Game.Module.TeamCopy
{
    /// <summary>
    /// 首杀: opens when the server announces the first kill of a team dungeon (49_11).
    /// </summary>
    public class TeamCopyFirstKillView : BaseView<TeamCopyFirstKillView>
    {
        /// <summary>
        /// The announcement that opened the view.
        /// </summary>
        public TeamDungeonFirstKillerMsg_49_11 firstKillMsg;

        public override string url
        {
            get { return "UI/TeamCopy/TeamCopyFirstKillView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override void OpenView(object param)
        {
            firstKillMsg = param as TeamDungeonFirstKillerMsg_49_11;
            base.OpenView(param);
        }

        protected override void Init()
        {
            fdi = FindInChild<Button>("btn_close");
            fdi.onClick = OnClickClose;
        }
    }
}
