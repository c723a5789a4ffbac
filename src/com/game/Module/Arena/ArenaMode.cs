using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using System.Collections.Generic;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// The arena: my arena state, the current opponent, and the score ranking of this season
    /// (UPDATE_HeroesScoreRank) and of the last one (UPDATE_HeroesScoreRankLast), read a page at
    /// a time. The arena requests and replies are not among the protocol messages in src/Proto,
    /// so the Apply* requests send nothing until they exist.
    /// </summary>
    public class ArenaMode : BaseMode<ArenaMode>
    {
        // Read through the instance by the views, so these are fields rather than consts.
        public readonly int UPDATE_HeroesScoreRank = 1;
        public readonly int UPDATE_HeroesScoreRankLast = 2;

        public ArenaVo myArenaVo = new ArenaVo();

        // The opponent of the current fight, and its attributes before buffs.
        public PlayerVo vsPlayerAttr = new PlayerVo();
        public PlayerVo baseVsPlayerAttr;

        // The opponent's rank before the fight.
        public uint lastRank;

        // Ranking paging: isReset is set when a view starts again from page 1.
        public int CurPage = 1;
        public int CurPageSum;
        public bool isReset;
        public List<PHeroesScoreRank> HeroesScoreRankList = new List<PHeroesScoreRank>();

        // My place and score in this season's ranking and in the last one; 0 = not ranked.
        public uint MePos;
        public uint MeScore;
        public uint LastMePos;
        public uint LastMeScore;
        public long LastStartTime;
        public long LastEndTime;

        /// <summary>
        /// The rank now held is better than the best one recorded so far.
        /// </summary>
        public bool IsGetNewRank
        {
            get { return myArenaVo.rank != 0 && (myArenaVo.bestRank == 0 || myArenaVo.rank < myArenaVo.bestRank); }
        }

        /// <summary>
        /// The name shown for a challenger.
        /// </summary>
        public static string GetChallengerName(byte sex, ulong roleId, string roleName)
        {
            return roleName;
        }

        public void ApplyArenaInfo()
        {
        }

        public void ApplyArenaRankingInfo()
        {
        }

        public void ApplyArenaLastRankingInfo()
        {
        }

        /// <summary>
        /// Records rank as the best rank when it is better than the one held.
        /// </summary>
        public void UpdateMyBestRank(uint rank)
        {
            if (rank != 0 && (myArenaVo.bestRank == 0 || rank < myArenaVo.bestRank))
            {
                myArenaVo.bestRank = rank;
            }
        }

        /// <summary>
        /// The mining war's opponent becomes the current opponent.
        /// </summary>
        public void UdpateMiningVserAttr(PRobot robot)
        {
            vsPlayerAttr = robot.ToPlayerVo();
            baseVsPlayerAttr = vsPlayerAttr;
        }
    }
}
