using com.game.module.test;
namespace com.game.module.NpcDialog
{
    public class NpcDialogView : BaseView<NpcDialogView>
    {
    }
}
