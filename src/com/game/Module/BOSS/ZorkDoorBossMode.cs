/*
 * Holds the client state of the Zork door boss: next open time, maps with a live boss, the rank
 * list and the current occupier. Each update method stores the message data and raises dataUpdated
 * with UPDATE_INFO or UPDATE_RANK_LIST. ZorkDoorBossView and ZorkDoorBossBattleView listen for
 * these events.
 */
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Core;
using Proto;
using System.Collections.Generic;

namespace Com.Game.Module.BOSS
{
    public class ZorkDoorBossMode : BaseMode<ZorkDoorBossMode>
    {
        public uint nextOpenTime;
        public List<PCustomDataType.PRankZorkDoor> rankList;
        public PCustomDataType.PRankZorkDoor ocuppier;

        public List<ushort> aliveMaps = new List<ushort>();

        public const byte UPDATE_INFO = 1;
        public const byte UPDATE_RANK_LIST = 2;
                
        public void UpdateZorkDoorInfo(ZorkDoorInfoMsg_156_1 msg)
        {            
            nextOpenTime = msg.nextOpenTime;
            aliveMaps = msg.aliveMaps;
            // A non-zero next open time resets both downTime counters.
            if (nextOpenTime>0)
            {
                downTime = 0;
                downTimes = 0;
            }
            DataUpdate(UPDATE_INFO);
        }
        public bool IsOcuppier(ulong id)
        {
            if (ocuppier == null) { return false; }
            return ocuppier.id == id;
        }
        public void UpdateRankList(List<PCustomDataType.PRankZorkDoor> rankList)
        {
            this.rankList = rankList;
            // The occupier is the first entry whose isCurOccupy is 1, or null if there is none.
            this.ocuppier = rankList.Find(o => { return o.isCurOccupy == 1; });
            DataUpdate(UPDATE_RANK_LIST);
        }
        public override bool ShowTips
        {
            // True only while nextOpenTime is 0, at least one map has a live boss, and the feature
            // is unlocked for the player.
            get { return nextOpenTime == 0&&aliveMaps.Count>0&&OpenLevelLimitManager.CheckOpenState((int)FUNCTION_OPEN.ZORK_BOSS,false);}
        }

        public int downTime;
        public int downTimes;
        /// <summary>
        /// Returns the monster id of the first live map whose SysBossFight entry is followed in
        /// BossRemindMode and whose enter level the player has reached. Returns 0 when no map
        /// matches or no maps are alive.
        /// </summary>
        public uint GetMyFouceAndAliveBossId()
        {
            if (aliveMaps != null && aliveMaps.Count > 0)
            {
                foreach (ushort mapId in aliveMaps)
                {                    
                    SysBossFight boss = BaseDataMgr.instance.GetDataById<SysBossFight>(mapId);
                    if (boss != null )
                    {
                        if (Singleton<BossRemindMode>.Instance.GetFouceState(BossRemindMode.BossType.ZorkDoor, boss.monster) && boss.enter <= MeVo.instance.Level)
                            return boss.monster;
                    }
                }
            }
            return 0;
        }
    }
}
