using com.game.module.test;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    /// <summary>
    /// Equipment tab of the wing panel (child "equip"). WingView assigns its object and opens or
    /// closes it as the tab changes.
    /// </summary>
    public class WingEquipmentView : BaseView<WingEquipmentView>
    {
    }
}
