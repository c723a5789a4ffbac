using com.game.module.test;

/// <summary>
/// The mining entry screen, opened by UI guide 513.
/// </summary>
public class MiningEnterView : BaseView<MiningEnterView>
{
    public override string url
    {
        get { return "UI/MiningWar/MiningEnterView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }
}
