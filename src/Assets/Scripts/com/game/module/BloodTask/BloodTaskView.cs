using com.game.module.test;

namespace Assets.Scripts.com.game.module.BloodTask
{
    /// <summary>
    /// The team blood-task screen, opened by UI guide 459 and closed when team-copy matching starts.
    /// </summary>
    public class BloodTaskView : BaseView<BloodTaskView>
    {
        public override string url
        {
            get { return "UI/BloodTask/BloodTaskView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
    }
}
