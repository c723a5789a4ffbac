/*
 * A top-layer popup, loaded from its asset bundle and destroyed on close, that shows an activity's
 * name, icon and a colored frame. It closes itself 10 seconds after opening. SetNameAndDesc fills
 * the display from the ActivityName, IconId and color fields. OnGoClick closes all views and then
 * sends the player to the activity chosen by ActivityId.
 */
using com.game.data;
using com.game.module.test;
using UnityEngine;
using com.game.Public.Message;
using com.game.module.map;
using com.game.manager;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.module.StarMaze;

namespace com.game.module.Experience
{
    public class ActivityOpenHintView : BaseView<ActivityOpenHintView>
    {
        Button btn_close;
        Button btn_go;
        Button btn_return;
        UILabel title_name;
        UISprite icon;
        UISprite effect_background;

        int ActivityId = 0;
        string IconId;
        private int color;

        public override string url
        {
            get { return "UI/ActivityOpen/ActivityOpenHintView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        string ActivityName = string.Empty;
        string ActivityDesc = string.Empty;

        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_go = FindInChild<Button>("btn_queding");
            title_name = FindInChild<UILabel>("title/label");//活动名字
            icon = FindInChild<UISprite>("icon");
            effect_background = FindInChild<UISprite>("icon/effectBackground");
            btn_close.onClick = (go) =>
            {
                CloseView();
            };
            btn_go.onClick = OnGoClick;
        }


        public void OpenTheView(SysDailyActivityVo vo)
        {
        }

        protected override void HandleAfterOpenView()
        {
            SetNameAndDesc();
            // Schedules the automatic close 10 seconds after opening.
            vp_Timer.In(10, CloseView);
        }

        protected override void HandleBeforeCloseView()
        {
            // Asks vp_Timer to cancel events under the name CloseView when the view closes.
            vp_Timer.CancelAll("CloseView");
        }

        private void SetNameAndDesc()
        {
            //活动名称
            title_name.text = ActivityName;

            //活动icon
            icon.SetCommon(IconId);

            // The frame sprite name is the border name for color with "1" appended.
            effect_background.spriteName = UIUtils.getItemFrameBorder(color) + "1";
        }

        private void OnGoClick(GameObject go)
        {
            // All views are closed first. Inside a dungeon map, the player only gets a message and
            // is not sent on.
            ViewManager.CloseAllView();
            if (MapParser.Instance.MapVo.type == (int)SysMapVo.MapType.dungeon)
            {
                ViewManager.CloseAllView();
                MessageManager.Show(LanguageManager.GetWord("ActivityOpenHintView_100"));
                return;
            }
            // This id opens StarMazeActivityView directly; every other id goes through
            // ExperienceMode.OpenExperieItem.
            if (ActivityId == 158)
            {
                Singleton<StarMazeActivityView>.Instance.OpenView();
                return;
            }
            Singleton<ExperienceMode>.Instance.OpenExperieItem(ActivityId);

        }

    }

}
