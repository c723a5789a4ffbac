/*
 * Builds the spirit rows from BloodMode.BloodSoulList each time the panel opens, and again
 * whenever BloodMode reports soul info or soul use. It sends the use request when a row's button
 * is clicked. On open it first draws what BloodMode already holds, then asks for fresh soul info,
 * whose reply redraws the rows through DataUpdated. Each row is named after its index so that a
 * click can be mapped back to its spirit.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Blood
{
    /// <summary>
    /// The spirit list inside BloodView (its "soul" child): one row for each SysBloodSoul with its
    /// name and whether it is owned or in use. An owned spirit that is not in use can be put to
    /// use. BloodView hides its spirit model while this panel is open.
    /// </summary>
    public class BloodSoulView : BaseView<BloodSoulView>
    {
        private UIGrid grid;
        private List<SysBloodSoul> soulList = new List<SysBloodSoul>();

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("scrollview/grid");
            Button btnClose = FindInChild<Button>("btn_close");
            if (btnClose != null)
            {
                btnClose.onClick = OnClickClose;
            }
        }

        protected override void HandleAfterOpenView()
        {
            UpdateList();
            Singleton<BloodControl>.Instance.SendSoulInfo();
            Singleton<BloodView>.Instance.UpdateSoulDisplayVisible();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<BloodView>.Instance.UpdateSoulDisplayVisible();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BloodMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BloodMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Other BloodMode codes, and events from other senders, are ignored so the list is not
            // rebuilt for them.
            if (sender == Singleton<BloodMode>.Instance && (code == BloodMode.SOULINFO || code == BloodMode.SOULUSE))
            {
                UpdateList();
            }
        }

        private void UpdateList()
        {
            // grid stays null when Init found no scrollview/grid child; then nothing is drawn.
            if (grid == null)
            {
                return;
            }
            soulList = Singleton<BloodMode>.Instance.BloodSoulList;
            List<GameObject> rows = VoUtils.GetGameObjList(grid, soulList.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                SysBloodSoul vo = soulList[i];
                GameObject row = rows[i];
                row.SetActive(true);
                // OnUseClick parses this name back to an index: for example, the row named "2"
                // maps to soulList[2].
                row.name = i.ToString();
                bool owned = Singleton<BloodMode>.Instance.HaveBlood(vo.id);
                bool inUse = Singleton<BloodMode>.Instance.soulId == vo.id;
                NGUITools.FindInChild<UILabel>(row, "name").text = vo.name;
                // In use is checked before owned, so the spirit in use never shows the owned text
                // even though it is owned.
                NGUITools.FindInChild<UILabel>(row, "state").text = inUse ? "使用中" : (owned ? "已激活" : "未激活");
                Button btnUse = NGUITools.FindInChild<Button>(row, "btn_use");
                // Only an owned spirit that is not already in use can be clicked.
                btnUse.isEnabled = owned && !inUse;
                btnUse.onClick = OnUseClick;
            }
            grid.Reposition();
        }

        private void OnUseClick(GameObject go)
        {
            int index;
            // The clicked button's parent is the row. A row name that is not a number, or an index
            // past a list that has since shrunk, sends nothing.
            if (!int.TryParse(go.transform.parent.name, out index) || index >= soulList.Count)
            {
                return;
            }
            Singleton<BloodControl>.Instance.SendSoulUse(soulList[index].id);
        }
    }
}
