using com.game.module.test;

namespace Assets.Scripts.com.game.module.BloodTask
{
    /// <summary>
    /// The blood (team) task. AppFacde asks for the team task info after entering the scene. The
    /// blood-task request and reply are not among the protocol messages in src/Proto, so
    /// RequestTeamTaskInfo sends nothing until they exist.
    /// </summary>
    public class BloodTaskControl : BaseControl<BloodTaskControl>
    {
        public void RequestTeamTaskInfo()
        {
        }
    }
}
