namespace com.game.module.Task
{
    /// <summary>
    /// 任务类型, as SysTask.type and the task messages carry it. ZhiXian to ZhiXian10 are the ten
    /// branch (支线) types; chapter tasks use ids from 1000 on.
    /// </summary>
    public enum TaskType
    {
        Main = 1,           //主线
        Week = 2,           //周常
        Guild = 3,          //军团
        Map = 4,            //地图
        Practice = 5,       //历练
        Exp = 6,            //经验
        Reward = 7,         //悬赏
        ChangeJob = 8,      //转职
        OpenActivity = 9,   //开服活动
        Guild1 = 11,
        Guild2 = 12,
        Guild3 = 13,
        ZhiXian = 101,      //支线 (first)
        ZhiXian10 = 110,    //支线 (last)
    }
}
