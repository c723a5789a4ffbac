/*
 * Tracks how far the current copy is toward being cleared and starts the clear effect once its
 * condition is met. Callers report events through addCopyClearData, which counts kills, passes the
 * running count to every handlListWithParam subscriber, and then checks the condition picked by
 * MapParser's ClearType against MapParser's ClearData or MonsterNum. CopyClearedOver marks the map
 * as done, slows time to 0.2, and after a 0.4 timer restores it. For story copies it then builds
 * DelayClearAction, which opens the map's portal points. That action runs at once unless
 * MonsterMgr's IsBloodMonster returns true for the reported value, in which case it waits for
 * ExecuteDelayClearCopy. clearCopyClearData must be called before each new map, because _hasOvered
 * blocks all further counting.
 */
using com.game.cmd;
using UnityEngine;
using System;
using com.game.module.map;
using com.game.module.test;
using com.game.module.copy;
using com.game.manager;
using Com.Game.Module.Copy;

namespace com.game.module.copy
{
    /// <summary>
    /// 副本通关管理类
    /// </summary>
    public class CopyClearManager
    {
        public delegate void DataUpateHandlerWithParam(int num);
        /// <summary>
        /// Each subscriber is called with the total kill count after every kill that is counted.
        /// </summary>
        public DataUpateHandlerWithParam handlListWithParam;

        private static CopyClearManager _instance;

        /// <summary>
        /// Map id recorded at the moment the copy was cleared.
        /// </summary>
        public uint overMapId = 0;
        public Action DelayClearAction;
        public static CopyClearManager Instance
        {
            get
            {
                // Created on first access and then shared by every caller.
                return _instance ?? (_instance = new CopyClearManager());
            }
            private set { }
        }
        /// <summary>
        /// Clears the copy at once with value 0, without looking at any counters or at _hasOvered.
        /// </summary>
        public void LuanDouMiniOver()
        {
            CopyClearedOver();
        }
        public bool IsStartOverEffect { get; set; }
        /// <summary>
        /// value is the id or amount from the event that met the condition; it is only passed on to
        /// the IsBloodMonster check.
        /// </summary>
        private void CopyClearedOver(uint value = 0u)
        {
            _hasOvered = true;
            IsStartOverEffect = true;
            overMapId = MapParser.Instance.MapId;
            Time.timeScale = 0.2f;
            // Time.timeScale is set back to 1 in this callback, which ends the slow-motion phase
            // and clears IsStartOverEffect.
            vp_Timer.In(0.4f, delegate
            {
                Time.timeScale = 1f;
                IsStartOverEffect = false;
                // 剧情副本，解锁剧情副本的传送点
                if (MapParser.Instance.IsStoryCopy())
                {
                    DelayClearAction = delegate
                    {
                        // If SetAllMapPointVisible returns false, a portal point is created for
                        // the current map instead.
                        if (!AppMap.Instance.SetAllMapPointVisible(true))
                        {
                            Singleton<MapControl>.Instance.CreateMapPoint(MapParser.Instance.MapId);// 第一次不会红点，手动创建传送点
                        }
                        Singleton<CopyMode>.Instance.DataUpdate(2);
                    };//通关传送，解传送点
                    // 不是boss剩半血，则直接执行传送
                    if (!Singleton<MonsterMgr>.Instance.IsBloodMonster(value))
                    {
                        DelayClearAction();
                        DelayClearAction = null;
                    }
                    else
                    {
                        // Set back to true by ExecuteDelayClearCopy once the delayed step runs.
                        AppMap.Instance.me.SetHalfAi(false);
                    }
                }
            });
        }

        /// <summary>
        /// Runs a pending portal step once and clears it; it does nothing when no step is stored.
        /// </summary>
        public void ExecuteDelayClearCopy()
        {
            if (DelayClearAction != null)
            {
                DelayClearAction();
                AppMap.Instance.me.SetHalfAi(true);
                DelayClearAction = null;
            }
        }

        /// <summary>
        /// 不计算通关数据，序列地图什么的，直接跳过好了
        /// </summary>
        public bool NotComputeData { get; set; }

        /// <summary>
        /// 地图是否已完成
        /// </summary>
        private bool _hasOvered = false;

        public bool HasOvered
        {
            get { return _hasOvered; }
        }

        /// <summary>
        /// 杀死怪物数量
        /// </summary>
        private int _killedMonsters = 0;

        /// <summary>
        /// 地图死亡小怪通关设定
        /// </summary>
        public void clearCopyClearData()
        {
            // Does not touch the currentValue counters stored in MapParser's ClearData.
            _killedMonsters = 0;
            _hasOvered = false;
            NotComputeData = false;
        }

        /// <summary>
        /// 副本通关统计数据
        /// </summary>
        public void addCopyClearData(CopyClearDataType type, uint value, ulong value2 = 0)
        {
            // Once the map is over, or counting is turned off, every event is ignored, so a map
            // can only be cleared once until clearCopyClearData runs.
            if (_hasOvered || NotComputeData)
            {
                return;
            }

            if (type == CopyClearDataType.TYPE_KILLMONSTER)
            {
                _killedMonsters++;
                if (handlListWithParam != null)
                    foreach (DataUpateHandlerWithParam handle in handlListWithParam.GetInvocationList())
                    {
                        handle(_killedMonsters);
                    }
            }
            var clearData = MapParser.Instance.ClearData;

            // 根据副本类型判断是否通过
            switch (MapParser.Instance.ClearType)
            {

                case 1: //小怪类型的通关
                case 3: // Boss类型的通关
                    // Types 1 and 3 clear on the kill that brings the count to MonsterNum; for
                    // example, with MonsterNum 5 the fifth kill clears the copy. The nonzero check
                    // keeps a MonsterNum of 0 from clearing the copy on a non-kill event.
                    if (_killedMonsters != 0 && _killedMonsters == MapParser.Instance.MonsterNum)
                    {
                        CopyClearedOver(value);

                    }
                    break;
                case 2:
                    if (type == CopyClearDataType.TYPE_KILLMONSTER)
                    {
                        // Each entry whose id matches the killed monster's id gains one. The copy
                        // clears once every entry reaches its num. For example, with {101 needs 2,
                        // 102 needs 1}, the kills 101, 102, 101 clear it on the third kill.
                        for (int i = 0; i < clearData.Count; i++)
                        {
                            if (clearData[i].id == value)
                            {
                                clearData[i].currentValue += 1;
                            }
                        }
                        // An empty ClearData leaves finish true, so any counted kill clears the
                        // copy.
                        bool finish = true;
                        for (int i = 0; i < clearData.Count; i++)
                        {
                            if (clearData[i].currentValue < clearData[i].num)
                            {
                                finish = false;
                            }
                        }
                        if (finish == true)
                        {
                            CopyClearedOver(value);

                        }
                    }
                    break;
                case 4:
                    // Clears only when the reported chain count equals the first entry's num
                    // exactly.
                    if (type == CopyClearDataType.TYPE_CONTINUE_CUT && clearData.Count >= 1 && clearData[0].num == value)
                    {
                        CopyClearedOver(value);
                    }
                    break;
                case 5:
                    // Same per-entry counting as type 2, but fed by item-collect events.
                    if (type == CopyClearDataType.TYPE_COLLECT_ITEM)
                    {
                        for (int i = 0; i < clearData.Count; i++)
                        {
                            if (clearData[i].id == value)
                            {
                                clearData[i].currentValue += 1;
                            }
                        }
                        bool finish = true;
                        for (int i = 0; i < clearData.Count; i++)
                        {
                            if (clearData[i].currentValue < clearData[i].num)
                            {
                                finish = false;
                            }
                        }
                        if (finish == true)
                        {
                            CopyClearedOver(value);
                        }
                    }
                    break;
                case 6:
                    // Clears when the reported value is at most the first entry's id and value2 is
                    // at most its num.
                    if (type == CopyClearDataType.TYPE_LIVE_TIME && clearData.Count >= 1 && clearData[0].id >= value
                        && (ulong)clearData[0].num >= value2)
                    {
                        CopyClearedOver(value);
                    }
                    break;

            }
        }
    }


}
