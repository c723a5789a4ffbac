using com.game.module.test;

namespace com.game.module.main
{
    /// <summary>
    /// The eating panel on MainView's "eatview" child; MainView attaches it and keeps it closed.
    /// </summary>
    public class EatView : BaseView<EatView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
    }
}
