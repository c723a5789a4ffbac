using com.game.module.test;

namespace com.game.module.CrossTeamDuel
{
    /// <summary>
    /// The start panel of the cross-server team duel, opened with the duel screen when the team is
    /// in the duel's team map.
    /// </summary>
    public class CrossTeamDuelStartView : BaseView<CrossTeamDuelStartView>
    {
        public override string url
        {
            get { return "UI/CrossTeamDuel/CrossTeamDuelStartView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
    }
}
