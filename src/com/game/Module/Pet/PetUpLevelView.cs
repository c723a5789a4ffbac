using com.game.module.test;

namespace Com.Game.Module.Pet
{
    /// <summary>
    /// Level-up dialog of the pet panel (child "upLevel"), built and hidden by PetView like the
    /// other pet dialogs.
    /// </summary>
    public class PetUpLevelView : SimpleView
    {
        public PetUpLevelView()
            : base()
        {
        }
    }
}
