using com.game.module.test;

namespace com.game.module.CrossTeamDuel
{
    /// <summary>
    /// The statistics of the cross-server team duel (93_9), opened by the mode once it has kept the
    /// message in statResult.
    /// </summary>
    public class CrossTeamDuelStatResultView : BaseView<CrossTeamDuelStatResultView>
    {
        public override string url
        {
            get { return "UI/CrossTeamDuel/CrossTeamDuelStatResultView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
    }
}
