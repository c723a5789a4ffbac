namespace com.game.module.Guide
{
    /// <summary>
    /// What starts a guide (SysGuideVo.trigger_type); its condition's first number is the task or
    /// function trailer id. Guide progress is counted as task id * 10 + trigger type, with 0 for a
    /// task not yet accepted and 2 for an accepted one (TaskUtil.GetTaskTriggerType).
    /// </summary>
    public enum TriggerType
    {
        ReceiveTask = 0,
        FinishTask = 1,
        AcceptedTask = 2,
        FunOpen = 3,
    }
}
