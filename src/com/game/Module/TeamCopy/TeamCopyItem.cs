using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.TeamCopy
{
    /// <summary>
    /// One dungeon of the team-dungeon list: its name and the fight points it asks for, locked
    /// while the player is below its map level. A click selects it in TeamCopyView.
    /// </summary>
    public class TeamCopyItem : MonoBehaviour
    {
        public SysTeamDungeonVo TeamCopyVo;
        private SysMapVo mapVo;

        private UILabel lab_name;
        private UILabel lab_fight;
        private GameObject go_lock;
        private GameObject go_select;

        /// <summary>
        /// The fight points the dungeon asks for (its map's fight_capacity).
        /// </summary>
        public int NeedFight
        {
            get { return mapVo != null ? mapVo.fight_capacity : 0; }
        }

        /// <summary>
        /// The player has reached the dungeon's map level.
        /// </summary>
        public bool IsOpen
        {
            get { return mapVo != null && MeVo.instance.Level >= mapVo.lvl; }
        }

        void Awake()
        {
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "name");
            lab_fight = NGUITools.FindInChild<UILabel>(gameObject, "fight");
            go_lock = NGUITools.FindChild(gameObject, "lock");
            go_select = NGUITools.FindChild(gameObject, "select");
            UIEventListener.Get(gameObject).onClick = OnItemClick;
        }

        public void Set(PTeamDungeon dungeon)
        {
            TeamCopyVo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(dungeon.id);
            mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(dungeon.id);
            lab_name.text = mapVo != null ? mapVo.name : string.Empty;
            lab_fight.text = NeedFight.ToString();
            go_lock.SetActive(!IsOpen);
            Selected(false);
        }

        public void Selected(bool selected)
        {
            go_select.SetActive(selected);
        }

        private void OnItemClick(GameObject go)
        {
            Singleton<TeamCopyView>.Instance.ClickSelectItem(this);
        }
    }
}
