using PCustomDataType;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.SummonBoss;

namespace Com.Game.Module.BOSS
{
    /// <summary>
    /// One round in the random-boss list on the left. The item is a toggle named by the round id;
    /// pressing it makes its round the one shown on the right (BossRandomMode.UPDATE_RIGHT).
    /// </summary>
    public class BossLeftItem
    {
        private GameObject item;
        private PRandomBoss info;

        public BossLeftItem(GameObject item, PRandomBoss info)
        {
            this.item = item;
            this.info = info;
        }

        /// <summary>
        /// isUpdate: the round's data changed (a single item refresh); if it is the round shown,
        /// the right side is redrawn with it.
        /// </summary>
        public void InitItemData(bool isUpdate = false)
        {
            UIWidgetContainer btn = item.GetComponent<UIWidgetContainer>();
            if (btn != null)
            {
                btn.onClick = OnClick;
            }
            BossRandomMode mode = Singleton<BossRandomMode>.Instance;
            if (isUpdate && mode.CureentRandomBossInfo != null && mode.CureentRandomBossInfo.id == info.id)
            {
                mode.CureentRandomBossInfo = info;
                mode.DataUpdate(BossRandomMode.UPDATE_RIGHT);
            }
        }

        private void OnClick(GameObject go)
        {
            Singleton<BossRandomMode>.Instance.CureentRandomBossInfo = info;
            Singleton<BossRandomMode>.Instance.DataUpdate(BossRandomMode.UPDATE_RIGHT);
        }
    }
}
