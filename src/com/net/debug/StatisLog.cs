using com.game.consts;
using com.game.Public.LocalVar;
using com.game.start;

namespace com.net.debug
{
    /// <summary>
    /// Statistics for the newbie funnel: each newbie step is reported to the stat url once per
    /// player (remembered in LocalVarManager), and the player's attacks and skill uses are
    /// counted.
    /// </summary>
    public class StatisLog
    {
        /// <summary>
        /// Every newbie step that is reported.
        /// </summary>
        public static readonly int[] StepAll = new int[]
        {
            10010, 10020, 10030, 10040, 10060, 10080, 10110, 10160, 10170, 10260, 10310, 10330, 10410
        };

        public static int AttackCount;
        public static readonly int[] SkillCount = new int[8];

        public static void MeStartAttack()
        {
            AttackCount++;
        }

        public static void MeStartSkill(int index)
        {
            if (index >= 0 && index < SkillCount.Length) SkillCount[index]++;
        }

        /// <summary>
        /// The report of a newbie step, through the start's step log.
        /// </summary>
        public static void SendNewbieStep(int step)
        {
            string key = LocalVarConst.NEWBIE_STEP_SEND + step;
            if (LocalVarManager.GetBool(key)) return;
            LocalVarManager.SetBool(key, true);
            AppStart.StepLog(GameConst.LOAD_STEP_URL, step);
        }
    }
}
