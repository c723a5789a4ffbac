using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using System.Collections.Generic;
using System.IO;
using com.game;
using Proto;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// The arena: my arena state, the current opponent, and the score ranking of this season
    /// (UPDATE_HeroesScoreRank) and of the last one (UPDATE_HeroesScoreRankLast), read a page at
    /// a time. The Apply* requests and their answers (15_6 to 15_8, ArenaControl) are module 15's
    /// ids chosen for them (see ArenaInfoMsg_15_6).
    /// </summary>
    public class ArenaMode : BaseMode<ArenaMode>
    {
        // Read through the instance by the views, so these are fields rather than consts.
        public readonly int UPDATE_HeroesScoreRank = 1;
        public readonly int UPDATE_HeroesScoreRankLast = 2;
        public readonly int UPDATE_ArenaInfo = 3;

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
            Send(6, 0);
        }

        /// <summary>
        /// Asks for the page CurPage of this season's ranking (the views set it to 1 to start again).
        /// </summary>
        public void ApplyArenaRankingInfo()
        {
            Send(7, CurPage);
        }

        public void ApplyArenaLastRankingInfo()
        {
            Send(8, CurPage);
        }

        private static void Send(byte cmd, int page)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 15);
            proto_util.writeUByte(stream, cmd);
            if (page > 0)
            {
                proto_util.writeUShort(stream, (ushort)page);
            }
            AppNet.gameNet.send(stream);
        }

        public void UpdateArenaInfo(ArenaInfoMsg_15_6 msg)
        {
            myArenaVo.rank = msg.rank;
            myArenaVo.bestRank = msg.bestRank;
            myArenaVo.challengeRemainTimes = msg.challengeRemainTimes;
            myArenaVo.win = msg.win;
            myArenaVo.cd = msg.cd;
            myArenaVo.buyTimes = msg.buyTimes;
            myArenaVo.score = msg.score;
            myArenaVo.UpScore = msg.upScore;
            myArenaVo.dan = msg.dan;
            myArenaVo.LastDan = msg.lastDan;
            myArenaVo.seasonTime = msg.seasonTime;
            DataUpdate(UPDATE_ArenaInfo);
        }

        public void UpdateRanking(ArenaRankingMsg_15_7 msg)
        {
            MePos = msg.mePos;
            MeScore = msg.meScore;
            AddPage(msg.page, msg.pageSum, msg.list);
            DataUpdate(UPDATE_HeroesScoreRank);
        }

        public void UpdateLastRanking(ArenaLastRankingMsg_15_8 msg)
        {
            LastMePos = msg.mePos;
            LastMeScore = msg.meScore;
            LastStartTime = msg.startTime;
            LastEndTime = msg.endTime;
            AddPage(msg.page, msg.pageSum, msg.list);
            DataUpdate(UPDATE_HeroesScoreRankLast);
        }

        /// <summary>
        /// Page 1 starts the list again; later pages add their rows, and CurPage moves on to the
        /// page to ask for next.
        /// </summary>
        private void AddPage(int page, int pageSum, List<PHeroesScoreRank> rows)
        {
            if (page <= 1)
            {
                HeroesScoreRankList.Clear();
            }
            HeroesScoreRankList.AddRange(rows);
            CurPage = page + 1;
            CurPageSum = pageSum;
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
