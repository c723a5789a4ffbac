namespace com.game.module.Task
{
    /// <summary>
    /// 今日次数 of a task type (from the server's PTaskCount): accept is the run now taken (1 for
    /// the first), total the runs of a day.
    /// </summary>
    public class TaskCountInfo
    {
        public int type;
        public int accept;
        public int total;
    }
}
