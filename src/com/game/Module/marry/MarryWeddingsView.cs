/*
 * Declares an empty view type that inherits all its behaviour from BaseView.
 */
namespace com.game.module.marry
{
    using com.game.module.test;

    public class MarryWeddingsView : BaseView<MarryWeddingsView>
    {
    }
}
