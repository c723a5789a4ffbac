using com.game;
using com.game.module.test;
using com.net;
using Proto;

/// <summary>
/// The job-advancement quest line's requests. The quest itself is tracked by the task module
/// (TaskNavigator hands the change-job task to ChangeJobTaskModel).
/// </summary>
public class ChangeJobTaskControl : BaseControl<ChangeJobTaskControl>
{
    /// <summary>
    /// The first job change is the level break (3_68), the same request RoleLevelBreakView sends.
    /// </summary>
    public void RequestLevelBreak()
    {
        AppNet.gameNet.send(Module_3.write_3_68());
    }
}
