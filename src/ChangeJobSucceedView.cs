using com.game.module.test;

/// <summary>
/// The job-change result screen; auto tasks wait while it is open.
/// </summary>
public class ChangeJobSucceedView : BaseView<ChangeJobSucceedView>
{
    public override string url { get { return "UI/ChangeJob/ChangeJobSucceedView.assetbundle"; } }
    public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
}
