using com.game.module.test;

/// <summary>
/// The quick-sweep (find back) page of ExperienceView. ExperienceView binds it to its
/// "newFindback" child and opens or closes it with the tab, so it has no bundle of its own.
/// </summary>
public class NewFindBackView : BaseView<NewFindBackView>
{
    public override bool IsLazyUI
    {
        get { return true; }
    }
}
