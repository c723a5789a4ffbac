/*
 * Holds the client's record of story-stage progress and sends the matching module-8 requests.
 * Server replies enter through UpdatePointInfo, UpdateEnterCount, UpdateFastFight and UpdateStar,
 * which fill the per-group info, the per-difficulty counters and the per-stage grades. Each then
 * calls DataUpdate with an UPDATE_ code so listeners know what changed. The query methods join
 * these stores with the map and dungeon tree configs to give chapter progress and stars, star
 * reward tiers and their status, the red dot, and whether a stage is open. Claimed star rewards
 * are recorded through SetStarRewardGot, which raises no update.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本关卡数据. Keeps what the server sends about the story copies: each group's info (8_2,
    /// keyed by group: 1 normal, 2 elite, 3 hard, or a stage id), the attempts left and bought per
    /// difficulty (8_63), the stars of each stage and the chapter star rewards claimed. Chapters,
    /// difficulty groups and stages come from the dungeon tree config (chapter -> group -> stage).
    /// </summary>
    public class CopyPointMode : BaseMode<CopyPointMode>
    {
        /// <summary>
        /// Codes given to DataUpdate: 1 after an 8_63 reply for a single stage, 2 after group info
        /// or a grade changes, 3 when a difficulty's counters change, and 4 when a sweep result
        /// arrives.
        /// </summary>
        public readonly int UPDATE_COPY_INFO = 1;          //单个关卡次数更新
        public readonly int UPDATE_COPYS_INFO = 2;         //关卡信息更新
        public readonly int UPDATE_SUPER_HARD_COUNT = 3;   //难度次数更新
        public readonly int UPDATE_FAST_FIGHT_AWARDS = 4;  //扫荡结果

        /// <summary>
        /// The stage that ApplyFastFight and ResetCopyCount use when given 0; while this is still
        /// 0, 0 is what gets sent.
        /// </summary>
        public uint selectedCopyPoint;
        /// <summary>
        /// 扫荡次数 of the last sweep asked for
        /// </summary>
        public int fightNum;
        /// <summary>
        /// 已重置次数
        /// </summary>
        public int ResetNum;

        /// <summary>
        /// Written only by SetGroupTimes, for groups 1, 2 and 3.
        /// </summary>
        public uint NormalRemainTimes;
        public uint SuperRemainTimes;
        public uint HardRemainTimes;
        public uint NormalAddTimes;
        public uint SuperAddTimes;
        public uint HardAddTimes;

        /// <summary>
        /// The last sweep's result.
        /// </summary>
        public DungeonMopUpMsg_8_15 fastFightAwards;

        /// <summary>
        /// Keyed by the message's group, which is either a difficulty (1 to 3) or a stage id;
        /// GetTimes reads it by stage id.
        /// </summary>
        private Dictionary<uint, PDungeonMapInfo> pointInfos = new Dictionary<uint, PDungeonMapInfo>();
        /// <summary>
        /// Best grade per stage. A stage that is absent or at 0 counts as not cleared, and 1 is
        /// stored for a stage known to be passed without a grade.
        /// </summary>
        private Dictionary<uint, int> starNums = new Dictionary<uint, int>();
        /// <summary>
        /// Maps a chapter id to the tier phases claimed, counted from 1, with each phase held at
        /// most once.
        /// </summary>
        private Dictionary<uint, List<int>> gotStarRewards = new Dictionary<uint, List<int>>();

        #region 请求

        /// <summary>
        /// 请求副本信息 (0: every group)
        /// </summary>
        public void ApplyCopyInfo(uint mapId)
        {
            AppNet.gameNet.send(Module_8.write_8_3(mapId));
        }

        public void DungeonMapInfo()
        {
            ApplyCopyInfo(0);
        }

        /// <summary>
        /// 扫荡 mapId times times (0: the selected stage); auto uses up the copy's items itself.
        /// </summary>
        public void ApplyFastFight(uint mapId, byte times, bool auto = false)
        {
            if (mapId == 0)
            {
                mapId = selectedCopyPoint;
            }
            AppNet.gameNet.send(Module_8.write_8_15(mapId, times, auto));
        }

        /// <summary>
        /// 重置关卡次数 (0: the selected stage)
        /// </summary>
        public void ResetCopyCount(uint copyId = 0)
        {
            if (copyId == 0)
            {
                copyId = selectedCopyPoint;
            }
            // Way 0 with a stage id asks to reset that stage, and AddCopyTimes sends the same
            // message with a way and a difficulty; UpdateEnterCount handles the 8_63 reply.
            AppNet.gameNet.send(Module_8.write_8_63(0, copyId));
        }

        /// <summary>
        /// 购买难度次数: way 1, group 1 normal, 2 elite, 3 hard.
        /// </summary>
        public void AddCopyTimes(byte way, uint group)
        {
            AppNet.gameNet.send(Module_8.write_8_63(way, group));
        }

        #endregion

        #region 服务器数据

        public void UpdatePointInfo(PDungeonMapInfo info)
        {
            pointInfos[info.group] = info;
            // Passed stages with no grade yet get 1 so they count as cleared; a stage already at 3
            // keeps its 3.
            foreach (uint mapId in info.passedList)
            {
                if (GetStarNum(mapId) <= 0)
                {
                    starNums[mapId] = 1;
                }
            }
            // Groups 1 to 3 also set the difficulty counters and raise code 3; code 2 is raised
            // either way.
            if (SetGroupTimes(info.group, info.remainTimes, (uint)info.buyTimes))
            {
                DataUpdate(UPDATE_SUPER_HARD_COUNT);
            }
            DataUpdate(UPDATE_COPYS_INFO);
        }

        public void UpdateEnterCount(DungeonBuyEnterCountMsg_8_63 msg)
        {
            // A difficulty group only changes its counters and returns after code 3, leaving
            // pointInfos alone.
            if (SetGroupTimes(msg.group, msg.remain, (uint)msg.buy))
            {
                DataUpdate(UPDATE_SUPER_HARD_COUNT);
                return;
            }
            // Any other group is a stage id. Its info is created if absent so GetTimes can read
            // it, and ResetNum takes the bought count.
            PDungeonMapInfo info;
            if (!pointInfos.TryGetValue(msg.group, out info))
            {
                info = new PDungeonMapInfo();
                info.group = msg.group;
                pointInfos[msg.group] = info;
            }
            info.remainTimes = msg.remain;
            info.buyTimes = msg.buy;
            ResetNum = msg.buy;
            DataUpdate(UPDATE_COPY_INFO);
        }

        public void UpdateFastFight(DungeonMopUpMsg_8_15 msg)
        {
            // Kept until the next sweep replaces it; listeners read it after code 4.
            fastFightAwards = msg;
            DataUpdate(UPDATE_FAST_FIGHT_AWARDS);
        }

        /// <summary>
        /// Keeps the best grade a stage was cleared with.
        /// </summary>
        public void UpdateStar(uint mapId, int star)
        {
            // Only a higher grade is stored and raises code 2. With 2 stored, star 3 stores 3,
            // while star 1 changes nothing.
            if (star > GetStarNum(mapId))
            {
                starNums[mapId] = star;
                DataUpdate(UPDATE_COPYS_INFO);
            }
        }

        public void SetStarRewardGot(uint chapterId, int phase)
        {
            List<int> got;
            if (!gotStarRewards.TryGetValue(chapterId, out got))
            {
                got = new List<int>();
                gotStarRewards[chapterId] = got;
            }
            // Duplicates are skipped, so getStarAwardStatusList sees each phase once.
            if (!got.Contains(phase))
            {
                got.Add(phase);
            }
        }

        /// <summary>
        /// Returns true only for groups 1, 2 and 3, after storing the counts; any other group is
        /// left to the caller.
        /// </summary>
        private bool SetGroupTimes(uint group, uint remain, uint buy)
        {
            switch (group)
            {
                case 1:
                    NormalRemainTimes = remain;
                    NormalAddTimes = buy;
                    return true;
                case 2:
                    SuperRemainTimes = remain;
                    SuperAddTimes = buy;
                    return true;
                case 3:
                    HardRemainTimes = remain;
                    HardAddTimes = buy;
                    return true;
            }
            return false;
        }

        #endregion

        #region 查询

        public PDungeonMapInfo GetPointInfo(uint mapId)
        {
            PDungeonMapInfo info;
            pointInfos.TryGetValue(mapId, out info);
            return info;
        }

        public int GetStarNum(uint mapId)
        {
            int star;
            // A missing stage gives 0, the default int.
            starNums.TryGetValue(mapId, out star);
            return star;
        }

        /// <summary>
        /// Entries used today on a stage.
        /// </summary>
        public int GetTimes(uint mapId)
        {
            PDungeonMapInfo info = GetPointInfo(mapId);
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            // Gives 0 when the info or the config is missing, or when remainTimes has reached
            // enter_count. With enter_count 5 and remainTimes 2 it gives 3.
            if (info == null || mapVo == null || info.remainTimes >= mapVo.enter_count)
            {
                return 0;
            }
            return mapVo.enter_count - (int)info.remainTimes;
        }

        /// <summary>
        /// The chapter of the furthest stage cleared in a difficulty (0 when none).
        /// </summary>
        public uint getSectionIdByProgress(CopyType copyType)
        {
            // Walks each graded stage up through parentId to its group and then its chapter. The
            // difficulty is the group's index in the chapter's list: list "11,12,13" puts group 12
            // at index 1. The highest chapter id among the matches is returned.
            uint section = 0;
            foreach (KeyValuePair<uint, int> pair in starNums)
            {
                SysDungeonTreeVo stage = BaseDataMgr.instance.GetSysDungeonTree(pair.Key);
                if (pair.Value <= 0 || stage == null)
                {
                    continue;
                }
                SysDungeonTreeVo group = BaseDataMgr.instance.GetSysDungeonTree((uint)stage.parentId);
                if (group == null)
                {
                    continue;
                }
                SysDungeonTreeVo chapter = BaseDataMgr.instance.GetSysDungeonTree((uint)group.parentId);
                if (chapter == null)
                {
                    continue;
                }
                string[] groups = StringUtils.GetValueListFromString(chapter.list, ',');
                int index = System.Array.IndexOf(groups, group.id.ToString());
                if (index == (int)copyType && (uint)chapter.id > section)
                {
                    section = (uint)chapter.id;
                }
            }
            return section;
        }

        /// <summary>
        /// Stars earned in every stage of every difficulty of a chapter.
        /// </summary>
        public int getSectionTotalStars(uint chapterId)
        {
            int total = 0;
            SysDungeonTreeVo chapter = BaseDataMgr.instance.GetSysDungeonTree(chapterId);
            if (chapter == null)
            {
                return 0;
            }
            // Empty entries are skipped; every other entry must parse as a uint, or uint.Parse
            // throws.
            foreach (string groupId in StringUtils.GetValueListFromString(chapter.list, ','))
            {
                SysDungeonTreeVo group = string.IsNullOrEmpty(groupId) ? null : BaseDataMgr.instance.GetSysDungeonTree(uint.Parse(groupId));
                if (group == null)
                {
                    continue;
                }
                // Stages without a grade add 0, so the total counts only cleared stages.
                foreach (string mapId in StringUtils.GetValueListFromString(group.list, ','))
                {
                    if (!string.IsNullOrEmpty(mapId))
                    {
                        total += GetStarNum(uint.Parse(mapId));
                    }
                }
            }
            return total;
        }

        /// <summary>
        /// A chapter's star rewards from its allstars config: one list a tier, the stars it needs
        /// then goods id and count pairs, e.g. "[[9,100001,2],[18,100002,1,100003,5]]".
        /// </summary>
        private int[][] GetStarRewardTiers(uint chapterId)
        {
            SysDungeonTreeVo chapter = BaseDataMgr.instance.GetSysDungeonTree(chapterId);
            if (chapter == null || StringUtils.isEmpty(chapter.allstars))
            {
                // No chapter or an empty allstars gives zero tiers, so status lists come back
                // empty.
                return new int[0][];
            }
            return StringUtils.GetArrayStringToInt2(chapter.allstars);
        }

        /// <summary>
        /// Tier phase (from 0): key is the stars needed, kvList the goods id and count pairs.
        /// </summary>
        public StringUtils.SingleKeyAndKeyPairArrayData getStarRewradInfo(uint chapterId, int phase)
        {
            StringUtils.SingleKeyAndKeyPairArrayData data = new StringUtils.SingleKeyAndKeyPairArrayData();
            int[][] tiers = GetStarRewardTiers(chapterId);
            // An out-of-range phase or an empty tier returns the data as created, with no key and
            // no pairs set.
            if (phase < 0 || phase >= tiers.Length || tiers[phase].Length == 0)
            {
                return data;
            }
            data.key = tiers[phase][0].ToString();
            // Reads pairs after the first value. With [18,100002,1,100003,5] the key is "18" and
            // the pairs are (100002,1) and (100003,5); a trailing odd value is dropped.
            for (int i = 1; i + 1 < tiers[phase].Length; i += 2)
            {
                data.kvList.Add(new KeyValuePair<string, string>(tiers[phase][i].ToString(), tiers[phase][i + 1].ToString()));
            }
            return data;
        }

        /// <summary>
        /// One status a tier: claimed (phase from 1, as sent), enough stars, or not enough.
        /// </summary>
        public List<CopyBoxAwardStatus> getStarAwardStatusList(uint chapterId)
        {
            List<CopyBoxAwardStatus> list = new List<CopyBoxAwardStatus>();
            int[][] tiers = GetStarRewardTiers(chapterId);
            int stars = getSectionTotalStars(chapterId);
            List<int> got;
            gotStarRewards.TryGetValue(chapterId, out got);
            // Tier i is claimed phase i+1, and claimed wins over enough. With 12 stars, tiers
            // needing 9 and 18, and phase 1 claimed, the list is Get, NotEnough.
            for (int i = 0; i < tiers.Length; i++)
            {
                if (got != null && got.Contains(i + 1))
                {
                    list.Add(CopyBoxAwardStatus.Get);
                }
                else if (tiers[i].Length > 0 && stars >= tiers[i][0])
                {
                    list.Add(CopyBoxAwardStatus.Enough);
                }
                else
                {
                    list.Add(CopyBoxAwardStatus.NotEnough);
                }
            }
            return list;
        }

        /// <summary>
        /// Red dot: some chapter with cleared stages has a star reward to claim.
        /// </summary>
        public bool ShowCopyPointTips()
        {
            List<uint> chapters = new List<uint>();
            // Collects, once each, every chapter holding a stage with a grade entry; stages or
            // groups missing from the config are passed over.
            foreach (uint mapId in starNums.Keys)
            {
                SysDungeonTreeVo stage = BaseDataMgr.instance.GetSysDungeonTree(mapId);
                SysDungeonTreeVo group = stage == null ? null : BaseDataMgr.instance.GetSysDungeonTree((uint)stage.parentId);
                if (group != null && !chapters.Contains((uint)group.parentId))
                {
                    chapters.Add((uint)group.parentId);
                }
            }
            foreach (uint chapterId in chapters)
            {
                // Stops at the first chapter with a tier at Enough; claimed tiers do not count.
                if (getStarAwardStatusList(chapterId).Contains(CopyBoxAwardStatus.Enough))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        public bool takePreTask(uint mapId)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            // True when there is no map config, no previous task (0), or TaskModel reports that
            // task done.
            return mapVo == null || mapVo.pre_taskid == 0 || Singleton<TaskModel>.Instance.IsDoneTask((uint)mapVo.pre_taskid);
        }

        public bool lvEnough(uint mapId)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            // True when there is no map config or the player's level is at least lvl.
            return mapVo == null || MeVo.instance.Level >= mapVo.lvl;
        }

        /// <summary>
        /// Cleared, or its task, level and previous stages allow it.
        /// </summary>
        public bool IsOpendCopy(uint mapId)
        {
            // A cleared stage is open whatever its task, level or previous stages.
            if (GetStarNum(mapId) > 0)
            {
                return true;
            }
            if (!takePreTask(mapId) || !lvEnough(mapId))
            {
                return false;
            }
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            if (mapVo != null)
            {
                // Every listed previous stage must have a grade above 0. Empty entries are
                // skipped, and an empty list opens the stage.
                foreach (string pre in StringUtils.GetValueListFromString(mapVo.pre_mapid, ','))
                {
                    if (!string.IsNullOrEmpty(pre) && GetStarNum(uint.Parse(pre)) <= 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
