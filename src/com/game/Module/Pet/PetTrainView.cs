using com.game.module.test;

namespace Com.Game.Module.Pet
{
    /// <summary>
    /// Train dialog of the pet panel (child "train"), built and hidden by PetView like the other
    /// pet dialogs.
    /// </summary>
    public class PetTrainView : SimpleView
    {
        public PetTrainView()
            : base()
        {
        }
    }
}
