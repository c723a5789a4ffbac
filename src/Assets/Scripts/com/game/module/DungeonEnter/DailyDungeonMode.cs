/*
 * Holds the shared daily-dungeon state and the table lookups that both the entry view and the
 * in-dungeon code use. A difficulty's byte value indexes the map_id and need_lvl arrays of
 * SysDailyActivityDungeonVo, which lets map ids and difficulties convert both ways. Update methods
 * wrap the incoming values into small value objects and broadcast them through DataUpdateWithParam
 * with the UPDATE_ codes, which listeners filter on. remainExp, remainGold and rewardGetAll are
 * public counters that other code reads and changes directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.module.test;
using com.game.utils;
using com.game.module.core;
using PCustomDataType;
using com.game.manager;
using com.game.manager.Map;
using com.game.data;
using com.game.module.map;


namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonMode : BaseMode<DailyDungeonMode>
    {
        /// <summary>
        /// The byte values double as array indices into table arrays and the view's lists, so the
        /// order must stay Normal, Elite, Hard.
        /// </summary>
        public enum Difficulty : byte
        {
            Normal = 0,
            Elite,
            Hard
        }
        public const int UPDATE_PROCESS = 1;
        public const int UPDATE_INFO = 2;
        public const int UPDATE_REMAIN_EXP = 3;
        public const int UPDATE_REMAIN_GOLD = 4;

        public uint rewardGetAll = 0u;
        public uint remainExp = 0u;
        public uint remainGold = 0u;
        /// <summary>
        /// True only when the NORMAL_EXTP panel is open by level and some entries remain; onFight
        /// lowers remainExp toward zero.
        /// </summary>
        public bool ShowRemainExpTips
        {
            get
            {
                return OpenLevelLimitManager.CheckOpenState(PanelConst.NORMAL_EXTP) && remainExp != 0;
            }
        }
        public bool ShowRemainGoldTips
        {
            get
            {
                return OpenLevelLimitManager.CheckOpenState(PanelConst.NORMAL_GOLD) && remainGold != 0;
            }
        }
        /// <summary>
        /// 根据当前地图，判断当前是否为经验副本
        /// </summary>
        public Boolean IsExpDungeon()
        {
            // Needs both the daily copy map type and the experience difficulty subtype; a daily
            // map with any other subtype returns false.
            return MapParser.Instance.MapVo.type == MapType.COPY_DAILY && MapParser.Instance.MapVo.subtype == ConstGlobal.DAILY_DUNGEON_DIFICULTY_EXP;
        }
        /// <summary>
        /// 根据当前地图，判断当前是否为金币副本
        /// </summary>
        public Boolean IsGoldDungeon()
        {
            return MapParser.Instance.IsGoldCopy;
        }

        public uint GetMapId(uint id, DailyDungeonMode.Difficulty type)
        {
            SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            // Throws if the table row has fewer maps than the difficulty index.
            return vo.map_id[(byte)type];
        }

        public Boolean IsExpDungeon(uint mapId)
        {
            return false;
        }

        /// <summary>
        /// Does a linear search of map_id and returns the index of the first match as a difficulty.
        /// For example, with map_id {a, b, c} and mapId c, the result is Hard. A mapId not in the
        /// row yields Normal, which cannot be told apart from a real Normal match.
        /// </summary>
        public DailyDungeonMode.Difficulty GetDifficulty(uint id, uint mapId)
        {
            DailyDungeonMode.Difficulty result = DailyDungeonMode.Difficulty.Normal;
            SysDailyActivityDungeonVo vo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>(id);
            for (int i = 0; i < vo.map_id.Length; i++)
            {
                if (mapId == vo.map_id[i])
                {
                    result = (DailyDungeonMode.Difficulty)(byte)i;
                    break;
                }
            }
            return result;
        }

        public Boolean IsGoldDungeon(uint mapId)
        {
            return false;
        }

        public Boolean IsDailyDungeon(uint mapId)
        {
            return IsExpDungeon(mapId) || IsGoldDungeon(mapId);
        }

        public Boolean IsDailyDungeon(int id)
        {
            // Compares panel ids here; the overload taking a uint compares map ids, so the
            // argument type selects the meaning.
            return id == PanelConst.NORMAL_EXTP || id == PanelConst.NORMAL_GOLD;
        }

        public Boolean IsDailyDungeon()
        {
            return MapParser.Instance.MapVo.type == MapType.COPY_DAILY && (MapParser.Instance.MapVo.subtype == ConstGlobal.DAILY_DUNGEON_DIFICULTY_GOLD || MapParser.Instance.MapVo.subtype == ConstGlobal.DAILY_DUNGEON_DIFICULTY_EXP);
        }

        public Boolean IsExpDungeon(int id)
        {
            return id == PanelConst.NORMAL_EXTP;
        }

        public Boolean IsGoldDungeon(int id)
        {
            return id == PanelConst.NORMAL_GOLD;
        }

        public int GetTimesTotal(uint id)
        {
            return BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(id).limit;
        }
        internal void UpdateDungeonProcess(byte type, byte wave, byte waveSum, uint rewardValue, uint rewardData, uint extraParam)
        {
            DailyDungeonProcessVo vo = new DailyDungeonProcessVo();
            vo.type = type;
            vo.wave = wave;
            vo.waveSum = waveSum;
            vo.rewardValue = rewardValue;
            vo.rewardData = rewardData;
            vo.extraParam = extraParam;

            // Kept so that later callers can pass it to GetExpDoublePrice.
            this.rewardGetAll = rewardValue;

            DataUpdateWithParam(UPDATE_PROCESS, vo);
        }

        internal void UpdateGoldProcess()
        {
        }

        public int GetMapSubType(int id)
        {
            // Uses only the first map's subtype, which assumes that all difficulties of one
            // dungeon share a subtype.
            SysDailyActivityDungeonVo dungeonVo = BaseDataMgr.instance.GetDataById<SysDailyActivityDungeonVo>((uint)id);
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(dungeonVo.map_id[0]);
            return mapVo.subtype;
        }
        internal void UpdateDungeonInfo(ushort remain, List<PDungeonDailyInfo> list, uint mapSubType)
        {
            DailyDungeonInfoVo vo = new DailyDungeonInfoVo();
            vo.remain = remain;
            vo.list = list;
            // The view's updateInfo receives this object as param through the UPDATE_INFO code.
            DataUpdateWithParam(UPDATE_INFO, vo);
        }

        public uint GetExpDoublePrice(uint priceID, uint rewardGetAll)
        {
            SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(priceID);
            // Divides the reward by the first diamond price entry and rounds halves away from
            // zero: 250 / 100 = 2.5 gives 3, and 240 / 100 = 2.4 gives 2.
            return (uint)System.Math.Round(rewardGetAll / ((float)vo.diam[0]), MidpointRounding.AwayFromZero);
        }
    }

    /// <summary>
    /// Carries the UPDATE_PROCESS payload built in UpdateDungeonProcess; its fields mirror that
    /// method's parameters one to one.
    /// </summary>
    class DailyDungeonProcessVo
    {
        public byte type = 0;
        public byte wave = 0;
        public byte waveSum = 0;
        public uint rewardValue = 0u;
        public uint rewardData = 0u;
        public uint extraParam = 0u;
    }

    /// <summary>
    /// Holds the remaining entry count and the per-map grade list that updateInfo reads.
    /// </summary>
    class DailyDungeonInfoVo
    {
        public ushort remain;
        public List<PDungeonDailyInfo> list;
    }
}
