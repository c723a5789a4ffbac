using com.game.module.test;

namespace com.game.module.CrossTeamDuel
{
    /// <summary>
    /// The cross-server team duel screen; the result view returns to it while the activity is open.
    /// </summary>
    public class CrossTeamDuelView : BaseView<CrossTeamDuelView>
    {
        public override string url
        {
            get { return "UI/CrossTeamDuel/CrossTeamDuelView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
    }
}
