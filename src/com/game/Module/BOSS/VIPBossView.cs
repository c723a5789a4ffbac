using System.Collections.Generic;
using Assets.Scripts.com.game.module.VIP;
using com.game.data;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;

namespace Com.Game.Module.BOSS
{
    /// <summary>
    /// The VIP boss tab of DungeonBossView (its "VipBoss" child): one row for each boss of
    /// VIPBossMode.GetVipBossList with its name, the VIP level it needs and the attempts left. A
    /// row's button enters the boss map when the VIP level is reached and an attempt is left.
    /// </summary>
    public class VIPBossView : BaseView<VIPBossView>
    {
        private UIGrid grid;
        private GameObject template;
        private List<SysBossFight> bossList = new List<SysBossFight>();

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("scrollview/grid");
            // The list's template row, the grid's first child.
            template = grid.gameObject.FindChild("0");
        }

        /// <summary>
        /// Shows the cached counts at once and asks for fresh ones; BOSSINFO_UPDATE redraws.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateList();
            Singleton<VIPBossControl>.Instance.RequestBossInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<VIPBossMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<VIPBossMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<VIPBossMode>.Instance && code == VIPBossMode.BOSSINFO_UPDATE)
            {
                UpdateList();
            }
        }

        private void UpdateList()
        {
            if (grid == null)
            {
                return;
            }
            bossList = Singleton<VIPBossMode>.Instance.GetVipBossList();
            List<GameObject> rows = VoUtils.GetGameObjList(grid, template, bossList.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                SysBossFight vo = bossList[i];
                GameObject row = rows[i];
                row.SetActive(true);
                row.name = i.ToString();
                NGUITools.FindInChild<UILabel>(row, "name").text = vo.name;
                NGUITools.FindInChild<UILabel>(row, "vip").text = "VIP" + vo.enter;
                NGUITools.FindInChild<UILabel>(row, "times").text = "剩余次数:" + GetRemainTime(vo.unikey);
                NGUITools.FindInChild<Button>(row, "btn_enter").onClick = OnEnterClick;
            }
            grid.Reposition();
        }

        /// <summary>
        /// ShowTips is false before the first boss info and whenever every count is 0; the mode's
        /// list may not be read before that first info.
        /// </summary>
        private int GetRemainTime(uint unikey)
        {
            return Singleton<VIPBossMode>.Instance.ShowTips ? Singleton<VIPBossMode>.Instance.GetRemainTime(unikey) : 0;
        }

        private void OnEnterClick(GameObject go)
        {
            int index;
            if (!int.TryParse(go.transform.parent.name, out index) || index >= bossList.Count)
            {
                return;
            }
            SysBossFight vo = bossList[index];
            if (Singleton<VIPModel>.Instance.vipLevel < vo.enter)
            {
                MessageManager.Show("VIP等级不足");
                return;
            }
            if (GetRemainTime(vo.unikey) <= 0)
            {
                MessageManager.Show("挑战次数不足");
                return;
            }
            Singleton<MapMode>.Instance.changeScene(vo.map);
        }
    }
}
