using com.game.module.test;

/// <summary>
/// The screen for hiring miners, opened by UI guide 511 when MiningWarMode.finishTime is 1.
/// </summary>
public class HireMinersView : BaseView<HireMinersView>
{
    public override string url
    {
        get { return "UI/MiningWar/HireMinersView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }
}
