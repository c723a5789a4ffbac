using com.game.module.test;

/// <summary>
/// The banner shown when a new chapter opens (after the chapter's last monster is caught).
/// </summary>
public class ChapterOpenView : BaseView<ChapterOpenView>
{
    public override string url { get { return "UI/Chapter/ChapterOpenView.assetbundle"; } }
    public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }
}
