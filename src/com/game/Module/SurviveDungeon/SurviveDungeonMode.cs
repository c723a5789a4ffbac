/*
 * Holds the survival dungeon's best time, entries used, free-entry allowance and ranking list;
 * each update raises UPDATE_INFO or UPDATE_RANK for listening views.
 */
using com.game.manager;
using PCustomDataType;
using System.Collections.Generic;
using com.game.vo;
using com.game.consts;
using Proto;
using com.game.module.test;
using com.game.module.map;
using com.game.data;

namespace com.game.module.SurviveDungeon
{
    class SurviveDungeonMode : BaseMode<SurviveDungeonMode>
    {
        public const byte UPDATE_INFO = 0;
        public const byte UPDATE_RANK = 1;
        public ushort BestTime { private set; get; }
        public uint EnterTimes { private set; get; }
        public uint TimesFree { private set; get; }
        public List<PDungeonLiveRank> ListRank { private set; get; }

        internal void UpdateInfo(ushort bestTime, uint enterCount)
        {
            BestTime = bestTime;
            EnterTimes = enterCount;
            // The free allowance is read from enter_count of map 97102 on every info update, not
            // taken from the server reply.
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(97102);
            TimesFree = (uint)vo.enter_count;
            DataUpdate(UPDATE_INFO);
        }
        internal void UpdateRank(List<PDungeonLiveRank> list)
        {
            ListRank = list;
            DataUpdate(UPDATE_RANK);
        }

        internal bool IsInDungeon()
        {
            return MapParser.Instance.MapId == 97102;
        }

        /// <summary>
        /// Both counts start at zero, so this is false until UpdateInfo runs; EnterTimes 2 with
        /// TimesFree 3 gives true.
        /// </summary>
        internal bool HasFreeCount()
        {
            return EnterTimes < TimesFree;
        }
    }
}
