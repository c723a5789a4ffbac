/*
 * Holds shared state for the refine trial: the server's stage list, energy, and the current wave
 * pair. It also holds fixed map ids, boss ids and model scales, all indexed by stage position. The
 * energy setter, UpdateWaveInfo and UpdateRefineInfo call DataUpdate with UPDATE_ENERGY or
 * UPDATE_REFINE_INFO so that registered views refresh. RequestRefineInfo and GetReward send module
 * 8 requests to the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.Game.Module.Waiting;
using cpTrialInfo = PCustomDataType.PTrialInfo;
using Proto;
using com.game;
using com.game.module.test;
using com.game.module.Role;
using Com.Game.Module;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.module.map;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineMode:BaseMode<FiveRefineMode>
    {
        public const byte REWARD_FREE = 0;
        public const byte REWARD_DOUBLE = 1;
        public readonly int UPDATE_ENERGY = 1;

        public readonly int UPDATE_REFINE_INFO = 2;
        public ushort curWave = 1;
        public ushort maxWave = 3;
        public bool isFiveRedinr = false;
        public const int MAX_GRADE = 3;

        public const byte MaxEnergy = 100;

        private int _curEnergy;        

        public List<cpTrialInfo> refineList { get; private set; }

        //各个关卡的几十，几百，几千，几万的id
        public uint[] RefineMapIds = new uint[] { 93001, 93002, 93003, 93004, 93005 };

	    //boss
        public uint[] RefineMonsterIds = new uint[] {930000, 930100, 930200, 930300, 930400};

        /// <summary>
        /// Follows the same stage order as the map and boss id arrays. FiveRefineItem reads it by
        /// RefineIndex and multiplies it by the model's own ratio.
        /// </summary>
        public float[] RefineMonsterScales = new float[] { 105, 120, 100, 120,120 };

        /// <summary>
        /// Linear search that returns null when no list has been received yet or no entry has that
        /// map id.
        /// </summary>
        public cpTrialInfo GetRefineInfo(uint mapId)
        {
            if (refineList == null)
                return null;
            for (int i = 0; i < refineList.Count; i++)
            {
                if (refineList[i].mapid == mapId)
                {
                    return refineList[i];
                }
            }
            return null;
        }

        public void UpdateRefineInfo(List<cpTrialInfo> infoList)
        {
            refineList = infoList;
            DataUpdate(UPDATE_REFINE_INFO);
        }

        public int CurEnergy
        {
            get 
            {
                return _curEnergy;
            }
            // Notifies listeners on every set, even when the value is unchanged.
            set 
            {
                _curEnergy = value;
                DataUpdate(UPDATE_ENERGY);
            }
        }

        /// <summary>
        /// Also records the result in isFiveRedinr. A match sets it true, and each non-matching
        /// entry sets it false, so it ends false when nothing matches.
        /// </summary>
        public bool IsStrenStoneMap(uint mapId)
        {
            for (int i = 0; i < RefineMapIds.Length; i++)
            {
                if (RefineMapIds[i] == mapId)
                {
                    isFiveRedinr = true;
                    return true;
                }
                else
                    isFiveRedinr = false;
            }
            return false;
        }


        public void RequestRefineInfo()
        {
            MemoryStream stream = Module_8.write_8_41();
            AppNet.gameNet.send(stream);
            // The waiting view is opened after the request has been sent.
            Singleton<WaitingView>.Instance.OpenView();
        }
        public void GetReward(byte type)
        {
            MemoryStream stream = Module_8.write_8_43(type);
            AppNet.gameNet.send(stream);
        }

        public int GetDoubleSweepPirce(uint totalDiam)
        {
             SysPriceVo costData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4703);
             // The division is done in float before multiplying. For example, totalDiam 25 with a
             // price of 3 gives 2.5 * 3 = 7.5, which rounds away from zero to 8.
             return (int)Math.Round((totalDiam / 10f * costData.diam[0]), MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// A wave of 0 is stored as 1. Listeners are notified with UPDATE_ENERGY, not
        /// UPDATE_REFINE_INFO.
        /// </summary>
        public void UpdateWaveInfo(ushort wave, ushort waveSum)
        {
            curWave = wave;
            maxWave = waveSum;
            if (curWave <= 0) curWave = 1;
            DataUpdate(UPDATE_ENERGY);
        }
    }
}
