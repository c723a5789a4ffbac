using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.SilkRoad
{
    /// <summary>
    /// The caravan of each role asked for (the player's own and guild members' runs). Storing one
    /// raises DataUpdateWithParam(UPDATE_INFO, roleId), which SilkRoadBeginView listens for.
    /// </summary>
    public class SilkRoadMode : BaseMode<SilkRoadMode>
    {
        public const int UPDATE_INFO = 0;

        private Dictionary<ulong, PSilkRoads> infos = new Dictionary<ulong, PSilkRoads>();

        public PSilkRoads GetInfo(ulong roleId)
        {
            PSilkRoads info;
            infos.TryGetValue(roleId, out info);
            return info;
        }

        public void UpdateInfo(ulong roleId, PSilkRoads info)
        {
            infos[roleId] = info;
            DataUpdateWithParam(UPDATE_INFO, roleId);
        }

        /// <summary>
        /// Helping a run needs the caravan function (141) open; showTips shows why it is not.
        /// </summary>
        public bool CanHelpAndTips(bool showTips)
        {
            return OpenLevelLimitManager.CheckOpenState(141, showTips);
        }
    }
}
