/*
 * Shows the days married and the wedding heat from the MarryMode singleton. The labels are filled
 * when the view opens. While the view is registered, they are refilled on each MarryMode info or
 * heat update.
 */
using com.game.module.test;

namespace com.game.module.marry
{
    /// <summary>
    /// The info tab of the marriage view: days married and the wedding heat.
    /// </summary>
    public class MarryInfoView : BaseView<MarryInfoView>
    {
        private UILabel labDays;
        private UILabel labHot;

        protected override void Init()
        {
            labDays = FindInChild<UILabel>("days");
            labHot = FindInChild<UILabel>("hot");
        }

        protected override void HandleAfterOpenView()
        {
            Show();
        }

        public override void RegisterUpdateHandler()
        {
            // Every add must be matched by the removal in CancelUpdateHandler. Otherwise a closed
            // view would keep receiving updates.
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only info and heat updates redraw the view. Every other code is ignored.
            if (code == MarryMode.UPDATE_INFO || code == MarryMode.UPDATE_HOT)
            {
                Show();
            }
        }

        private void Show()
        {
            // MarryMode.info must be set before the view opens, or reading days throws.
            labDays.text = Singleton<MarryMode>.Instance.info.days.ToString();
            labHot.text = Singleton<MarryMode>.Instance.hot.ToString();
        }
    }
}
