namespace com.game.module.Task
{
    /// <summary>
    /// The task state byte of the task messages (6_2, 6_5, PTaskDoing.state): 1 means the
    /// target is reached and the task can be committed.
    /// </summary>
    public enum TaskStateType
    {
        Doing = 0,
        Completed = 1,
    }
}
