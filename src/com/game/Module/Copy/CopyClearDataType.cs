namespace com.game.module.copy
{
    /// <summary>
    /// 副本通关数据类型: what a copy-clear report counts. The values are the map's clear condition
    /// (SysMapVo.through_con) that the report serves: 2 kill the listed monsters, 4 a streak of
    /// cuts, 5 collect items, 6 survive a time.
    /// </summary>
    public enum CopyClearDataType
    {
        TYPE_KILLMONSTER = 2,   //杀怪
        TYPE_CONTINUE_CUT = 4,  //连斩
        TYPE_COLLECT_ITEM = 5,  //收集物品
        TYPE_LIVE_TIME = 6,     //存活时间
    }
}
