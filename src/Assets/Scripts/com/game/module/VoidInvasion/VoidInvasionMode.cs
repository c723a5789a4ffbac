/*
 * Holds the void invasion state the views share: the remaining challenge count, the entry being
 * played and the lazily loaded list of all entries. Changes are broadcast through DataUpdate with
 * UPDATE_COUNTLEFT or CopyFinish.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using com.game.utils;

namespace Assets.Scripts.com.game.module.VoidInvasion
{
    public class VoidInvasionMode : BaseMode<VoidInvasionMode>
    {
        public const int UPDATE_COUNTLEFT = 1;    
        public const int CopyFinish = 3;

        public int countLeft;

        private List<SysMonsterInvasion> voidInvasionList;
        public List<SysMonsterInvasion> VoidInvasionList
        {
            get
            {
                if (voidInvasionList == null)
                {
                    voidInvasionList = BaseDataMgr.instance.GetDataListByType<SysMonsterInvasion>();
                }
                return voidInvasionList;
            }
        }


        public SysMonsterInvasion curMonsterInvasion;
        /// <summary>
        /// Reads curMonsterInvasion without a null check, as GetRewards does, so it must be set
        /// first.
        /// </summary>
        public uint GetTargetMapRecFightPoint()
        {
            return curMonsterInvasion.power;
        }

        public string GetMonsterName()
        {
            // Falls back to the entry whose copy is the current map when none is set.
            if (curMonsterInvasion == null)
            {
                curMonsterInvasion = VoidInvasionList.Find(o => o.copy == MapParser.Instance.MapId);
            }
            return BaseDataMgr.instance.GetDataById<SysMonsterVo>(curMonsterInvasion.monster).name;
        }

        public uint[] GetRewards()
        {
            return curMonsterInvasion.show;
        }

        public void UpdateCount(InvasionTimeInfoMsg_140_4 msg)
        {
            // Stores the uses left, with a difference below zero stored as 0: max 5 and used 2
            // gives 3.
            countLeft = (msg.maxTimes - msg.useTimes) >= 0 ? (msg.maxTimes - msg.useTimes) : 0;
            DataUpdate(UPDATE_COUNTLEFT);
        }

        public void CopyFinished()
        {
            DataUpdate(CopyFinish);
        }
    }
}
