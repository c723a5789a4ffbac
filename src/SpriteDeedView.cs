using com.game.module.test;

/// <summary>
/// The sprite deed screen (buy and use the deed).
/// </summary>
public class SpriteDeedView : BaseView<SpriteDeedView>
{
    public override string url
    {
        get { return "UI/SpriteDeed/SpriteDeedView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }
}
