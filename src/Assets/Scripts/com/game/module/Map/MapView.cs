/*
 * Shows the map window on the middle layer, hiding the main view while open and being destroyed
 * when closed. Init hands the curMap and worldMap children to the SubCurMapView and
 * SubWorldMapView singletons, then wires two toggles so each toggle's state opens or closes its
 * own sub-view. Between RegisterUpdateHandler and CancelUpdateHandler the window listens to
 * MapMode and closes itself on code 40000. CloseView first closes FenXianView and both sub-views,
 * then the window itself.
 */
using Assets.Scripts.com.game.module.SystemSetting;

using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;

using UnityEngine;
using Com.Game.Module.SystemSetting;

namespace Assets.Scripts.com.game.module.Map
{
    class MapView:BaseView<MapView>
    {
        public override string url
        {
            get { return "UI/Map/MapView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsHideMainView
        {
            get { return true; }
        }

        private Button btnFenXian;
        private GameObject fenXianView;
        private UILabel lblFenXian;

        private Button btnClose;

        private GameObject panel;
        bool openWorldMap = true;

        protected override void Init()
        {
            FindInChild<UIToggle>("toggleCur").onStateChange = onToggleCur;
            FindInChild<UIToggle>("toggleWorld").onStateChange = onToggleWorld;

            // The sub-views are shared singletons, so they must get their GameObjects here before
            // a toggle callback calls OpenView on them.
            Singleton<SubCurMapView>.Instance.gameObject = FindChild("curMap");
            Singleton<SubWorldMapView>.Instance.gameObject = FindChild("worldMap");

            btnClose = FindInChild<Button>("btnClose");
            btnClose.onClick = (o) =>
            {
                this.CloseView();
            };

            panel = FindChild("panel");

            // 分线
            btnFenXian = FindInChild<Button>("curMap/panel/fenxianButton");
            // The button starts hidden. When it is clicked, the level check below opens
            // FenXianView at level 40 or above (40 opens, 39 does not) and otherwise shows a
            // message.
            btnFenXian.SetActive(false);
            btnFenXian.onClick = (go) =>
            {
                if (MeVo.instance.Level >= 40)
                {
                    Singleton<FenXianView>.Instance.OpenView();
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("MapView_100"), MessageManager.ShowType.NORMAL);
                }
            };
            lblFenXian = FindInChild<UILabel>("curMap/panel/fenxianButton/Label");
            // This is the default label text. UpdateMyInstance replaces it with a count.
            lblFenXian.text = LanguageManager.GetWord("MapView_200");
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<global::com.game.module.map.MapMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<global::com.game.module.map.MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only notifications from MapMode are acted on. Of those, only code 40000 does
            // anything, and it closes the whole window.
            if (sender == Singleton<global::com.game.module.map.MapMode>.Instance)
            {
                if (code == 40000)
                {
                    this.CloseView();
                }
            }
        }

        protected override void HandleAfterOpenView()
        {

        }

        /// <summary>
        /// The sub-view mirrors the toggle: true opens the current-map view and false closes it.
        /// </summary>
        private void onToggleCur(bool state)
        {
            if (state)
            {
                Singleton<SubCurMapView>.Instance.OpenView();
            }
            else
            {
                Singleton<SubCurMapView>.Instance.CloseView();
            }
        }

        private void onToggleWorld(bool state)
        {
            if (state)
            {
                Singleton<SubWorldMapView>.Instance.OpenView();
            }
            else
            {
                Singleton<SubWorldMapView>.Instance.CloseView();
            }
        }

        public override void Clear()
        {
            // Only the current-map sub-view is cleared. The flag goes back to its starting value,
            // so the next open starts from the same state.
            Singleton<SubCurMapView>.Instance.Clear();
            openWorldMap = true;
        }

        public override void CloseView()
        {
            // The children are closed first so that none of them stays open after the map window
            // has gone.
            Singleton<FenXianView>.Instance.CloseView();
            Singleton<SubCurMapView>.Instance.CloseView();
            Singleton<SubWorldMapView>.Instance.CloseView();

            base.CloseView();
        }
        public void UpdateMyInstance()
        {
            // Reads the player's stored id from SystemSettingMode and asks it for the count under
            // that id. A count of 3 shows as "3" followed by the MapView_300 word.
            uint myInstance = Singleton<SystemSettingMode>.Instance.My_instance;
            int currentNum = Singleton<SystemSettingMode>.Instance.getListNum(myInstance);
            lblFenXian.text = currentNum.ToString() + LanguageManager.GetWord("MapView_300");
        }
    }
}
