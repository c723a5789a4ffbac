using System.Collections.Generic;
using System.IO;
using UnityEngine;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本数据. Keeps the state of the copy the player is in and of the exp copy, sends the
    /// leave/pause/star-reward requests, and raises the codes the copy views listen for:
    /// 1 monsters start to spawn, 2 copy cleared (CopyClearManager), 3 exp copy entries (8_69),
    /// 4 exp copy result (8_73), 5 exp copy progress (8_70), UPDATE_ALLSTARS_REWARD a chapter star
    /// reward was claimed (8_28), 7 the copy tips changed.
    /// </summary>
    public class CopyMode : BaseMode<CopyMode>
    {
        public const int UPDATE_MONSTER_BORN = 1;
        public const int UPDATE_COPY_CLEAR = 2;
        public const int UPDATE_EXP_COPY_INFO = 3;
        public const int UPDATE_EXP_COPY_SUCCESS = 4;
        public const int UPDATE_EXP_COPY_PROGRESS = 5;
        public const int UPDATE_COPY_TIPS = 7;

        public readonly int UPDATE_ALLSTARS_REWARD = 6;

        /// <summary>
        /// 经验副本剩余次数
        /// </summary>
        public DungeonExpDungeonInfoMsg_8_69 expCopyInfo = new DungeonExpDungeonInfoMsg_8_69();
        /// <summary>
        /// 经验副本进度(杀怪数,经验加成,总经验)
        /// </summary>
        public DungeonExpDungeonProgressMsg_8_70 expBattleInfo = new DungeonExpDungeonProgressMsg_8_70();
        /// <summary>
        /// 经验副本结算
        /// </summary>
        public DungeonExpDungeonResultMsg_8_73 expSuccessInfo = new DungeonExpDungeonResultMsg_8_73();

        /// <summary>
        /// Non-zero while the bag holds a copy ticket (item 100069); GoodsMode keeps it up to date.
        /// </summary>
        public int CostItemNum;

        /// <summary>
        /// The copy was entered through CopyControl.RunAndOpenCopy (the copy view opens after it).
        /// </summary>
        public bool IsRunOpenCopy;

        /// <summary>
        /// Chapter whose star reward was last asked for, and its phase.
        /// </summary>
        public uint RewardGroupid;
        private byte rewardPhase;

        /// <summary>
        /// 退出副本后打开的面板(功能id)及参数
        /// </summary>
        public int AfterExitPanelId;
        public CopyType AfterExitCopyType;
        public object AfterExitParam;

        public bool IsMonsterBorn;

        /// <summary>
        /// 离开副本: changes map with no destination (8_4). fixedPos with map, transX and transY
        /// send the player to that point of that map.
        /// </summary>
        public void ApplyQuitCopy(bool fixedPos = false, uint map = 0, ushort transX = 0, ushort transY = 0)
        {
            ResumeCopy();
            MemoryStream msdata = Module_8.write_8_4(fixedPos, map, transX, transY);
            AppNet.gameNet.send(msdata);
        }

        /// <summary>
        /// 暂停副本 (while a leave prompt is shown)
        /// </summary>
        public void PauseCopy()
        {
            Time.timeScale = 0f;
        }

        public void ResumeCopy()
        {
            Time.timeScale = 1f;
        }

        /// <summary>
        /// 开始刷怪 (the barrier of the current wave was reached)
        /// </summary>
        public void StartCopyMonsterBorn()
        {
            IsMonsterBorn = true;
            DataUpdate(UPDATE_MONSTER_BORN);
        }

        public void SetAfterExitCopyOpenPanel(int panelId, object param)
        {
            AfterExitPanelId = panelId;
            AfterExitParam = param;
        }

        public void SetAfterExitCopyOpenPanel(CopyType copyType, object param)
        {
            AfterExitCopyType = copyType;
            AfterExitParam = param;
        }

        public void UpdateCostItemNum(bool hasCostItem)
        {
            int num = hasCostItem ? 1 : 0;
            if (num != CostItemNum)
            {
                CostItemNum = num;
                DataUpdate(UPDATE_COPY_TIPS);
            }
        }

        public void UpdateCopyTypeTips()
        {
            DataUpdate(UPDATE_COPY_TIPS);
        }

        /// <summary>
        /// 领取章节星级奖励 (phase counts from 1)
        /// </summary>
        public void ApplyGetAllstarsReward(uint groupId, byte phase)
        {
            RewardGroupid = groupId;
            rewardPhase = phase;
            MemoryStream msdata = Module_8.write_8_26(groupId, phase);
            AppNet.gameNet.send(msdata);
        }

        /// <summary>
        /// 8_28: the star reward asked for was given.
        /// </summary>
        public void UpdateAllstarsReward(DungeonAllstarsInfoMsg_8_28 msg)
        {
            Singleton<CopyPointMode>.Instance.SetStarRewardGot(RewardGroupid, rewardPhase);
            DataUpdate(UPDATE_ALLSTARS_REWARD);
        }

        public void UpdateExpCopyInfo(DungeonExpDungeonInfoMsg_8_69 msg)
        {
            expCopyInfo = msg;
            DataUpdate(UPDATE_EXP_COPY_INFO);
        }

        public void UpdateExpCopyProgress(DungeonExpDungeonProgressMsg_8_70 msg)
        {
            expBattleInfo = msg;
            DataUpdate(UPDATE_EXP_COPY_PROGRESS);
        }

        public void UpdateExpCopySuccess(DungeonExpDungeonResultMsg_8_73 msg)
        {
            expSuccessInfo = msg;
            DataUpdate(UPDATE_EXP_COPY_SUCCESS);
        }

        /// <summary>
        /// 剧情副本地图
        /// </summary>
        public static bool isCopyMap(SysMapVo mapVo)
        {
            return mapVo != null && mapVo.type == (int)SysMapVo.MapType.dungeon;
        }

        /// <summary>
        /// The first max goods ids of a map's reward config (goods_reward1, each item [id, ...]).
        /// </summary>
        public static uint[] GetGoodsRewards(uint mapId, int max)
        {
            List<uint> ids = new List<uint>();
            SysDungeonRewardVo vo = BaseDataMgr.instance.GetSysDungeonReward(mapId);
            if (vo != null && vo.goods_reward1 != null)
            {
                foreach (uint[][] group in vo.goods_reward1)
                {
                    foreach (uint[] item in group)
                    {
                        if (item.Length > 0 && ids.Count < max && !ids.Contains(item[0]))
                        {
                            ids.Add(item[0]);
                        }
                    }
                }
            }
            return ids.ToArray();
        }
    }
}
