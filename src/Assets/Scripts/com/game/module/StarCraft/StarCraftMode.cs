/*
 * Keeps the latest StarCraft server messages and lazily loaded reward and monster config for the
 * views. Most Update methods store their message and raise DataUpdate with one of the codes below,
 * which StarCraftBattleView switches on. UpdateResult instead stores the result, turns half AI off
 * on the player and opens StarCraftOverView. GetScoreReward merges the drops of every reached
 * score tier into one list.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.module.test;
using Proto;

namespace Assets.Scripts.com.game.module.StarCraft
{
    public class StarCraftMode : BaseMode<StarCraftMode>
    {
        /// <summary>
        /// Data codes passed to DataUpdate; listeners switch on these values.
        /// </summary>
        public const int UPDATE_INFO = 1;
        public const int UPDATE_RANK = 2;
        public const int UPDATE_SCORE = 3;
        public const int UPDATE_RESULT = 4;
        public const int UPDATE_CAMP = 5;
        public const int UPDATE_GET = 6;

        public StarCraftInfoMsg_131_1 info;

        public StarCraftRankUpdateMsg_131_2 rank;

        public StarCraftScoreUpdateMsg_131_3 score;

        public StarCraftBattleResultMsg_131_4 result;

        public StarCraftChangeCampNoticeMsg_131_5 camp;

        /// <summary>
        /// Cache of running totals, filled on the first read of MonsterSpawnTimeList.
        /// </summary>
        List<int> monsterSpawnTimeList = new List<int>();

        private List<SysStarCraftRankReward> rankList;

        public List<SysStarCraftRankReward> RankList
        {
            get
            {
                // Loaded from config on first access and cached for later reads; ScoreList below
                // works the same way.
                return rankList ?? (rankList = BaseDataMgr.instance.GetDataListByType<SysStarCraftRankReward>());
            }
        }

        private List<SysStarCraftGoalReward> scoreList;

        public List<SysStarCraftGoalReward> ScoreList
        {
            get
            {
                return scoreList ?? (scoreList = BaseDataMgr.instance.GetDataListByType<SysStarCraftGoalReward>());
            }
        }

        /// <summary>
        /// Builds the list once, while it is empty, from the monster config of map 160011. Each
        /// entry adds its first value to a running total, so first values of 30 and 45 give 30 and
        /// 75.
        /// </summary>
        public List<int> MonsterSpawnTimeList
        {
            get
            {
                if (monsterSpawnTimeList.Count == 0)
                {
                    string list = BaseDataMgr.instance.GetDataListByType<SysDungeonMon>()
                        .Find(i => i.map_id == 160011).list;

                    int[][] array = StringUtils.GetArrayStringToInt2(list);

                    int total = 0;

                    for (int i = 0; i < array.Length; i++)
                    {
                        total += array[i][0];
                        monsterSpawnTimeList.Add(total);
                    }
                }
                
                return monsterSpawnTimeList;
            }
        }

        public void UpdateInfo(StarCraftInfoMsg_131_1 msg)
        {
            info = msg;

            DataUpdate(UPDATE_INFO);
        }

        public void UpdateRank(StarCraftRankUpdateMsg_131_2 msg)
        {
            rank = msg;

            DataUpdate(UPDATE_RANK);
        }

        /// <summary>
        /// Sums the drops of every tier whose id the score reaches into a flat list of item id and
        /// count pairs, adding counts for repeated items. For example, tier drops of 101 x5, then
        /// 101 x3 plus 102 x1, give 101, 8, 102, 1.
        /// </summary>
        public List<uint> GetScoreReward(uint score)
        {
            List<uint> rewards = new List<uint>();

            for (int i = 0; i < ScoreList.Count; i++)
            {
                if (score >= ScoreList[i].id)
                {
                    uint[][] drop = BaseDataMgr.instance.GetDropVo(ScoreList[i].drop).drop_list;
                    for (int j = 0; j < drop.Length; j++)
                    {
                        var index = rewards.IndexOf(drop[j][0]);
                        if (index == -1)
                        {
                            rewards.Add(drop[j][0]);
                            rewards.Add(drop[j][1]);
                        }
                        else
                        {
                            rewards[index + 1] += drop[j][1];
                        }
                    }
                    
                }
            }
            return rewards;
        }

        public void UpdateScore(StarCraftScoreUpdateMsg_131_3 msg)
        {
            score = msg;

            DataUpdate(UPDATE_SCORE);
        }

        /// <summary>
        /// Does not keep the message content; it only raises UPDATE_GET.
        /// </summary>
        public void UpdateReward(StarCraftScoreRewardMsg_131_6 msg)
        {
            DataUpdate(UPDATE_GET);
        }

        /// <summary>
        /// Raises no data code; opening StarCraftOverView replaces the notification.
        /// </summary>
        public void UpdateResult(StarCraftBattleResultMsg_131_4 msg)
        {
            result = msg;

            AppMap.Instance.me.SetHalfAi(false);

            StarCraftOverView.Instance.OpenView();
        }

        public void UpdateCamp(StarCraftChangeCampNoticeMsg_131_5 msg)
        {
            camp = msg;

            DataUpdate(StarCraftMode.UPDATE_CAMP);
        }
    }
}
