/*
 * Shows an activity notice panel loaded from its asset bundle on the middle layer, and the view is
 * destroyed when closed. Init wires the close button to CloseView, then fills the title and
 * scrolling text labels from the notice that the ActivityMode singleton currently holds.
 */
using UnityEngine;

namespace Com.Game.Module.Activity
{
    /// <summary>
    /// 活动公告界面
    /// </summary>
    public class ActivityNoticeView : com.game.module.test.BaseView<ActivityNoticeView>
    {
        private PCustomDataType.PActivityNotice activityInfo;

        public override string url
        {
            get
            {
                return "UI/Activity/ActivityNoticeView.assetbundle";
            }
        }
        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.MiddleLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override com.game.module.test.ViewType viewType
        {
            get { return com.game.module.test.ViewType.CityView; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {
                CloseView();
            };

            // The close button is wired before this lookup, so the panel can still be closed when
            // no notice exists; in that case the early return leaves both labels with whatever
            // text the prefab already has.
            activityInfo = com.game.module.test.Singleton<ActivityMode>.Instance.GetActivityNotice();
            if (activityInfo == null) return;
            FindInChild<UILabel>("scrollview/txt").text = activityInfo.content;
            FindInChild<UILabel>("titel").text = activityInfo.title;
        }

    }
}
