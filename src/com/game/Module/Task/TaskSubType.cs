namespace com.game.module.Task
{
    /// <summary>
    /// 任务子类型, as SysTask.subType carries it. Only the subtypes the code names; the others are
    /// compared as plain numbers (13 npc talk, 21 convoy, 47 pioneer arena, ...).
    /// </summary>
    public enum TaskSubType
    {
        Lvl40_DufuChallege = 40,   //40级限时挑战支线 (the number is named nowhere else)
        TongTianTa = 48,           //通天塔
    }
}
