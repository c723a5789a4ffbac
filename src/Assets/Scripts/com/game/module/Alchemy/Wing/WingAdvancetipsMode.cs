/*
 * Wraps one wing info message and looks up the wing-growth config row for its grade through the
 * shared data manager. Apart from that message, the object keeps no state.
 */
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;
using System;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingAdvancetipsMode
    {
        private Proto.WingInfoMsg_51_1 winginfo;
        public WingAdvancetipsMode(Proto.WingInfoMsg_51_1 winginfo)
        {
            this.winginfo = winginfo;
        }

        public SysWingGrowVo GetDataVo()
        {
            return BaseDataMgr.instance.GetDataById<SysWingGrowVo>(winginfo.grade);
        }

        /// <summary>
        /// Returns an array with a single slot whose row is null, so a caller must check the row
        /// before reading it.
        /// </summary>
        public int[][] Rewards()
        {
            return new int[1][];
        }

        public void LoadMode(Action<global::com.u3d.bases.display.BaseDisplay> modelLoadCallBack)
        {
        }

        private void SetModel(RoleDisplay RoleModel)
        {
        }

        public void GetReward()
        {
        }
    }
}
