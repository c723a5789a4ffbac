using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using com.game.vo;

/// <summary>
/// The job-advancement quest: the current change-job task and the job tiers (SysJob rows of the
/// player's job, tier = lvl). Stage N is tier N, the one the task leads to; NO_STAGE means no
/// change-job task is held.
/// </summary>
public class ChangeJobTaskModel : BaseMode<ChangeJobTaskModel>
{
    public const int UPDATE_TASK = 1;
    public const uint NO_STAGE = 999;

    private TaskVo curTaskVo;

    /// <summary>
    /// Set by the task list when it shows the change-job task; listeners redraw.
    /// </summary>
    public TaskVo CurTaskVo
    {
        get { return curTaskVo; }
        set
        {
            curTaskVo = value;
            DataUpdate(UPDATE_TASK);
        }
    }

    /// <summary>
    /// The player is on the change-job path: holds its task or has changed job already.
    /// </summary>
    public bool IsChangeJobState
    {
        get { return curTaskVo != null || MeVo.instance._changJobLevel > 0; }
    }

    public uint GetTaskStage()
    {
        if (curTaskVo == null)
        {
            return NO_STAGE;
        }
        return (uint)MeVo.instance._changJobLevel + 1;
    }

    public string GetStageName(uint stage)
    {
        SysJob row = GetJobRow(stage);
        return row != null ? row.name : string.Empty;
    }

    /// <summary>
    /// The name of the player's present job tier.
    /// </summary>
    public string GetJobName()
    {
        return GetStageName(MeVo.instance._changJobLevel);
    }

    /// <summary>
    /// The change-job button shows when a next tier exists and the player's level reaches it.
    /// </summary>
    public bool GetBtnState()
    {
        SysJob next = GetJobRow((uint)MeVo.instance._changJobLevel + 1);
        return next != null && MeVo.instance.Level >= next.role_lvl;
    }

    /// <summary>
    /// The next tier's button text.
    /// </summary>
    public string GetButtonName()
    {
        SysJob next = GetJobRow((uint)MeVo.instance._changJobLevel + 1);
        return next != null ? next.anniu_desc : string.Empty;
    }

    private SysJob GetJobRow(uint tier)
    {
        return BaseDataMgr.instance.GetDataListByType<SysJob>().Find(
            g => g.job == MeVo.instance.job && g.lvl == tier);
    }
}
