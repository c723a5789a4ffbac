using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.DungeonTeam
{
    /// <summary>
    /// The team dungeons: DungeonTeamDic holds each dungeon (index in config order) with its
    /// difficulties in diff order, so [map][diff - 1] is one row. TimesLeftList (per dungeon) and
    /// passList (unikeys cleared once) come with the times-left reply (49_9, code
    /// UPDATE_TIMES_LEFT).
    /// </summary>
    public class DungeonTeamMode : BaseMode<DungeonTeamMode>
    {
        public const int UPDATE_TIMES_LEFT = 1;
        public const int UPDATE_WAVE = 2;
        public const int UPDATE_RESULT = 3;

        public Dictionary<int, List<SysDungeonTeam>> DungeonTeamDic = new Dictionary<int, List<SysDungeonTeam>>();
        public List<uint> TimesLeftList = new List<uint>();
        public List<uint> passList = new List<uint>();
        // The dungeon team's captain flag, which the view checks besides TeamMode.IsLeader.
        public bool isCaptain;

        public DungeonWaveMsg_8_36 waveMsg;
        public GoodsRewardPopUpMsg_5_21 resultMsg;

        /// <summary>
        /// Groups the SysDungeonTeam rows by dungeon name, in the order the names first appear.
        /// </summary>
        protected override void InitMode()
        {
            Dictionary<string, int> indexOfName = new Dictionary<string, int>();
            foreach (SysDungeonTeam row in BaseDataMgr.instance.GetDataListByType<SysDungeonTeam>())
            {
                int index;
                if (!indexOfName.TryGetValue(row.name, out index))
                {
                    index = indexOfName.Count;
                    indexOfName.Add(row.name, index);
                    DungeonTeamDic.Add(index, new List<SysDungeonTeam>());
                }
                DungeonTeamDic[index].Add(row);
            }
            foreach (List<SysDungeonTeam> rows in DungeonTeamDic.Values)
            {
                rows.Sort((a, b) => a.diff.CompareTo(b.diff));
            }
        }

        public string GetTextureUrl(string texture)
        {
            return "UI/DungeonTeam/texture/" + texture;
        }

        /// <summary>
        /// The last dungeon whose lowest difficulty the player's level reaches, or 0.
        /// </summary>
        public int GetLatestUnlockedMap()
        {
            int latest = 0;
            for (int i = 0; i < DungeonTeamDic.Count; i++)
            {
                if (MeVo.instance.Level >= DungeonTeamDic[i][0].lvl)
                {
                    latest = i;
                }
            }
            return latest;
        }

        public void UpdateTimesLeft(TeamDungeonTimesLeftMsg_49_9 msg)
        {
            TimesLeftList = msg.timesLeft;
            passList = msg.passList;
            DataUpdate(UPDATE_TIMES_LEFT);
        }

        /// <summary>
        /// The monster wave of the team dungeon under way.
        /// </summary>
        public void UpdateMateriaWaveNum(DungeonWaveMsg_8_36 msg)
        {
            waveMsg = msg;
            DataUpdate(UPDATE_WAVE);
        }

        /// <summary>
        /// The team dungeon's clear reward (a 5_21 reward pop-up of type 8).
        /// </summary>
        public void BattleSuccess(GoodsRewardPopUpMsg_5_21 msg)
        {
            resultMsg = msg;
            DataUpdate(UPDATE_RESULT);
        }
    }
}
