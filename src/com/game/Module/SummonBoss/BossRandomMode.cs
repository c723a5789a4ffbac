using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.SummonBoss
{
    /// <summary>
    /// The random-boss betting: the rounds of the day (List_RandomBossInfo, left list), the round
    /// shown on the right (CureentRandomBossInfo with its config rightInfo), the player's picks
    /// (list_betBoss, selectBossNum) and bet multiple (guessNum, stepped through nums). Views
    /// redraw on UPDATE_LIST (left list), UPDATE_LEFT_ITEM (leftRandombossinfo), UPDATE_BET,
    /// UPDATE_RIGHT and UPDATE_REWARD. No random-boss message exists in Proto/, so nothing fills
    /// the rounds yet and the bet and reward requests have nothing to send.
    /// </summary>
    public class BossRandomMode : BaseMode<BossRandomMode>
    {
        public const int UPDATE_LIST = 1;
        public const int UPDATE_LEFT_ITEM = 2;
        public const int UPDATE_BET = 3;
        public const int UPDATE_RIGHT = 4;
        public const int UPDATE_REWARD = 5;

        public List<PRandomBoss> List_RandomBossInfo;
        public PRandomBoss CureentRandomBossInfo;
        public PRandomBoss leftRandombossinfo;
        public RightInfo rightInfo;
        public string bossName = string.Empty;
        /// <summary>
        /// Minutes until the boss of the betting round appears.
        /// </summary>
        public uint bossTime;

        /// <summary>
        /// Bet multiples the player steps through; the view starts at the first.
        /// </summary>
        public byte[] nums = new byte[] { 1, 2, 3, 4, 5 };
        public byte guessNum = 1;
        public byte selectBossNum;
        public List<uint> list_betBoss = new List<uint>();

        /// <summary>
        /// Id of the round shown on the right, whose left toggle is kept selected; 1 (the first
        /// round) before any round is known.
        /// </summary>
        public uint SelectedBossId()
        {
            return CureentRandomBossInfo != null ? CureentRandomBossInfo.id : 1u;
        }

        /// <summary>
        /// The boss that appeared is one the player bet on.
        /// </summary>
        public bool IsGuessOK()
        {
            return CureentRandomBossInfo != null && CureentRandomBossInfo.bornBoss > 0
                && CureentRandomBossInfo.betBoss.Contains(CureentRandomBossInfo.bornBoss);
        }

        /// <summary>
        /// The history button shows once the round's boss has appeared.
        /// </summary>
        public bool ShowBossHistory()
        {
            return CureentRandomBossInfo != null && CureentRandomBossInfo.bornBoss > 0;
        }

        /// <summary>
        /// Bets guessNum on every boss in list_betBoss. No request exists in Proto/ for it.
        /// </summary>
        public void RequestBet()
        {
        }

        /// <summary>
        /// Claims the win (1) or consolation (2) reward. No request exists in Proto/ for it.
        /// </summary>
        public void RequestReward(int type)
        {
        }
    }
}
