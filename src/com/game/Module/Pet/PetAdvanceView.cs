using com.game.module.test;

namespace Com.Game.Module.Pet
{
    /// <summary>
    /// Property tab of the pet panel (child "advanced"). PetView assigns its object and opens or
    /// closes it as the tab changes; PetCombineView reopens it when the combine panel closes.
    /// </summary>
    public class PetAdvanceView : BaseView<PetAdvanceView>
    {
    }
}
