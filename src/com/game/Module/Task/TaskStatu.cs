namespace com.game.module.Task
{
    /// <summary>
    /// 任务状态 kept on TaskVo.Statu: not yet accepted, accepted (in progress), finished (ready to
    /// commit, for every type but the main task, which stays Accepted with CanCommit set).
    /// </summary>
    public enum TaskStatu
    {
        StatuUnAccept,
        StatuAccepted,
        StatuFinished,
    }
}
