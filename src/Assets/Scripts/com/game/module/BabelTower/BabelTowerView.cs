using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.module.BabelTower;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.BabelTower
{
    /// <summary>
    /// The Babel tower screen, opened by UI guide 402 (GuideCons.OPEN_TRIALTOWER): the tower's
    /// floors (SysBabelTower, by layer), those whose reward was taken marked, the climbers' ranking
    /// and the tower's end time (BabelTowerMode.info, asked for again as it opens); its entry
    /// enters the first floor's map.
    /// </summary>
    public class BabelTowerView : BaseView<BabelTowerView>
    {
        private UILabel lab_time;

        private UIGrid grid_floor;

        private GameObject floor;

        private UIGrid grid_rank;

        private GameObject rank;

        private Button btn_enter;

        private List<SysBabelTower> floors;

        public override string url
        {
            get { return "UI/BabelTower/BabelTowerView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            lab_time = FindInChild<UILabel>("container/time");
            grid_floor = FindInChild<UIGrid>("container/floors/Grid");
            floor = FindChild("container/floors/Grid/0");
            grid_rank = FindInChild<UIGrid>("container/rank/Grid");
            rank = FindChild("container/rank/Grid/0");
            FindInChild<Button>("btn_close").onClick = OnClickClose;
            btn_enter = FindInChild<Button>("container/btn_enter");
            btn_enter.onClick = OnClickEnter;
            floors = BaseDataMgr.instance.GetDataListByType<SysBabelTower>().OrderBy(f => f.layer).ToList();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<BabelTowerControl>.Instance.Request_128_1();
            UpdateView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BabelTowerMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BabelTowerMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == BabelTowerMode.UPDATE_1)
            {
                UpdateView();
            }
        }

        private void UpdateView()
        {
            BabelTowerInfoMsg_128_1 info = Singleton<BabelTowerMode>.Instance.info;
            lab_time.text = TimeUtil.GetTimeHhmm(info.endTime);
            // A floor's reward is taken when its map is in rewardedLayers, as the floor's own
            // screen reads it.
            List<GameObject> items = grid_floor.GetGameObjList(floor, floors.Count, true);
            for (int i = 0; i < floors.Count; i++)
            {
                NGUITools.FindInChild<UILabel>(items[i], "name").text = BaseDataMgr.instance.GetMapVo(floors[i].map).name;
                NGUITools.FindChild(items[i], "hav").SetActive(info.rewardedLayers.Contains((ushort)floors[i].map));
            }
            List<PCustomDataType.PKeyString> ranks = info.ranks.OrderBy(g => g.key).ToList();
            items = grid_rank.GetGameObjList(rank, ranks.Count, true);
            for (int i = 0; i < ranks.Count; i++)
            {
                NGUITools.FindInChild<UILabel>(items[i], "name").text = ranks[i].val;
                NGUITools.FindInChild<UILabel>(items[i], "lvl").text = ranks[i].key.ToString();
            }
        }

        /// <summary>
        /// The tower is entered at its first floor.
        /// </summary>
        private void OnClickEnter(GameObject go)
        {
            Singleton<MapMode>.Instance.changeScene(floors[0].map);
        }
    }
}
