using com.game.module.test;

namespace com.game.module.LoginAward
{
    /// <summary>
    /// The gift-code tab of the settings window. It has no prefab of its own: its gameObject is the
    /// "cdkey" child that SystemSettingNewView assigns, and the tab toggle opens and closes it.
    /// </summary>
    public class CdKeyView : BaseView<CdKeyView>
    {
    }
}
