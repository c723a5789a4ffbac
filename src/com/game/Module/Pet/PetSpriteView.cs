using com.game.module.test;

namespace Com.Game.Module.Pet
{
    /// <summary>
    /// Sprite tab of the pet panel (child "sprite"). PetView assigns its object and opens or closes
    /// it as the tab changes.
    /// </summary>
    public class PetSpriteView : BaseView<PetSpriteView>
    {
    }
}
