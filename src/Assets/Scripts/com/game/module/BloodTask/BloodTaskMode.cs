using com.game.module.test;
using com.game.module.Task;

namespace Assets.Scripts.com.game.module.BloodTask
{
    /// <summary>
    /// The blood (team) task's counts: runs done today (TeamTaksNum) of TeamTaskMaxNum, and
    /// TeamTaksTimes, the reward ticks left of the run under way (the main view shows the
    /// reward while it is above 0). The blood-task messages are not among the protocol messages
    /// in src/Proto, so nothing sets the counts from the server yet and they stay 0.
    /// </summary>
    public class BloodTaskMode : BaseMode<BloodTaskMode>
    {
        public const int UPDATE_TEAM_TASK = 1;

        public int TeamTaskMaxNum;
        public int TeamTaksNum;
        public int TeamTaksTimes;

        /// <summary>
        /// The leader starts the team task for the team (after calling the members to follow).
        /// The start request is not among the protocol messages, so only the views hear of it.
        /// </summary>
        public void OnTeamTask()
        {
            DataUpdate(UPDATE_TEAM_TASK);
        }

        /// <summary>
        /// The team is gone, and its team task with it.
        /// </summary>
        public void deleteTeamTask()
        {
            TeamTaksTimes = 0;
            Singleton<TaskModel>.Instance.TeamTask = null;
            DataUpdate(UPDATE_TEAM_TASK);
        }
    }
}
