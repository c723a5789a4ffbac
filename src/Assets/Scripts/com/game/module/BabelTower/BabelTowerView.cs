using com.game.module.test;

namespace Assets.Scripts.com.game.module.BabelTower
{
    /// <summary>
    /// The Babel tower screen, opened by UI guide 402 (GuideCons.OPEN_TRIALTOWER).
    /// </summary>
    public class BabelTowerView : BaseView<BabelTowerView>
    {
        public override string url
        {
            get { return "UI/BabelTower/BabelTowerView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
    }
}
