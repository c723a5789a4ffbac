using com.game.module.test;

namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// The flower log: opening it asks for the first page of the current log type and clears the
    /// log red dot.
    /// </summary>
    public class FlowerLogView : BaseView<FlowerLogView>
    {
        public override string url
        {
            get { return "UI/Flower/FlowerLogView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<FlowerControl>.Instance.request11(Singleton<FlowerMode>.Instance.logType, 1);
            Singleton<FlowerMode>.Instance.isShowLogRed = false;
        }
    }
}
