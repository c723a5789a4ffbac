/*
 * Shows the wedding heat from MarryMode when the view opens. While registered to MarryMode's
 * dataUpdated event, it rewrites the label on each heat update.
 */
using com.game.module.test;

namespace com.game.module.marry
{
    /// <summary>
    /// The wedding panel on the main view, shown on the wedding map: the wedding heat.
    /// </summary>
    public class MarryMainView : BaseView<MarryMainView>
    {
        private UILabel labHot;

        protected override void Init()
        {
            labHot = FindInChild<UILabel>("hot");
        }

        protected override void HandleAfterOpenView()
        {
            labHot.text = Singleton<MarryMode>.Instance.hot.ToString();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only heat updates touch the label. Other codes are ignored.
            if (code == MarryMode.UPDATE_HOT)
            {
                labHot.text = Singleton<MarryMode>.Instance.hot.ToString();
            }
        }
    }
}
