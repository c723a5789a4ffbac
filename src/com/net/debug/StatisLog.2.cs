using com.game.consts;
using com.game.Public.LocalVar;
using com.game.start;

namespace com.net.debug
{
    /// <summary>
    /// The report of a newbie step, through the start's step log.
    /// </summary>
    public partial class StatisLog
    {
        public static void SendNewbieStep(int step)
        {
            string key = LocalVarConst.NEWBIE_STEP_SEND + step;
            if (LocalVarManager.GetBool(key)) return;
            LocalVarManager.SetBool(key, true);
            AppStart.StepLog(GameConst.LOAD_STEP_URL, step);
        }
    }
}
