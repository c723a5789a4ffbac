using com.game.module.test;

namespace Assets.Scripts.com.game.module.SummonBoss
{
    /// <summary>
    /// The random-boss betting history (past rounds, see BOSSHistoryVo), opened from the betting
    /// view's history button. No history message exists in Proto/, so it has nothing to list yet.
    /// </summary>
    public class BossHistoryView : BaseView<BossHistoryView>
    {
        public override string url
        {
            get { return "UI/SummonBoss/BossHistoryView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }
    }
}
