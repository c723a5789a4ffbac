using com.game.module.test;

/// <summary>
/// 掠夺: the mining pillage screen, opened from the mining battle view and from a miner on the
/// mining map.
/// </summary>
public class MiningPillageView : BaseView<MiningPillageView>
{
    public override string url { get { return "UI/MiningWar/MiningPillageView.assetbundle"; } }
    public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
}
