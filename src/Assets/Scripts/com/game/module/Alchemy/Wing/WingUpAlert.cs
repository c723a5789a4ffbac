using com.game.module.test;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    /// <summary>
    /// Ascension alert inside the wing panel (child "WingUpAlert"). WingView assigns its object,
    /// moves it to the TopUI layer and keeps it hidden until used.
    /// </summary>
    public class WingUpAlert : BaseView<WingUpAlert>
    {
    }
}
