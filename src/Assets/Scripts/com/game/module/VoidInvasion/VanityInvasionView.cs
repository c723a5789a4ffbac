/*
 * Lists each monster invasion entry from the data tables as a grid row, showing its name and its
 * power requirement. The requirement is coloured by whether it is met by the team's power, or by
 * the player's own power when not in a team. Init caches the entries, grid and template row that
 * UpdateInfo uses when the view opens. A row's button changes scene to that entry's map, and the
 * view's own go button opens team selection; both close the view.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.Team;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.VoidInvasion
{
    public class VanityInvasionView : BaseView<VanityInvasionView>
    {
        private UIGrid grid;
        /// <summary>
        /// Row template, which is also row 0 of the grid; UpdateInfo clones it for rows past the
        /// first.
        /// </summary>
        private GameObject itemMode;
        private List<SysMonsterInvasion> data;

        public VanityInvasionView() { }

        public override bool isDestroy { get { return true; } }

        public override string url { get { return "UI/VoidInvasion/VanityInvasionView.assetbundle"; } }

        public override bool IsAdaptive { get { return false; } }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }
        protected override void Init()
        {
            FindInChild<Button>("close").onClick = (go) =>
            {
                this.CloseView();
            };
            FindInChild<Button>("btn_go").onClick = (go) =>{
                Singleton<TeamSelectView>.Instance.OpenView(true);
                this.CloseView();
            };
            data = BaseDataMgr.instance.GetDataListByType<SysMonsterInvasion>();
            grid = FindInChild<UIGrid>("items/Grid");
            itemMode = FindChild("items/Grid/0");
        }

        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            // Rows are matched to entries by child name: entry i reuses the grid child named i,
            // and only a missing one is cloned, so reopening the view refills the existing rows
            // instead of adding more.
            for (int i = 0; i < data.Count; i++)
            {
                var vo = data[i];
                GameObject item = FindChild("items/Grid/" + i);
                if (null == item)
                {
                    item = NGUITools.AddChild(grid.gameObject, itemMode);
                    item.name = i.ToString();
                }
                NGUITools.FindInChild<UILabel>(item, "name").text = vo.name;
                int fight = GetTotalFightPoint();
                // Power equal to or above the requirement gets the first colour tag, e.g. 5000
                // against 4800; 4700 against 4800 gets the second.
                if (fight >= vo.power)
                {
                    NGUITools.FindInChild<UILabel>(item, "power").text = string.Format("[00cc2d]{0}[-]", vo.power.ToString());
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(item, "power").text = string.Format("[DB0606]{0}[-]", vo.power.ToString());
                }
                // vo is declared inside the loop, so each row's handler keeps its own entry's map.
                NGUITools.FindInChild<Button>(item, "btn_go").onClick = (go) =>
                {
                    Singleton<MapMode>.Instance.changeScene(vo.map);
                    this.CloseView();
                };
            }
            grid.Reposition();
        }

        private int GetTotalFightPoint()
        {
            if (Singleton<TeamMode>.Instance.IsTeamNull())
                return (int)MeVo.instance.FightPoint;

            return Singleton<TeamMode>.Instance.GetTeamFightPoint();
        }
    }
}
