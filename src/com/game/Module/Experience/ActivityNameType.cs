namespace com.game.module.Experience
{
    /// <summary>
    /// Activity ids (function-open ids, which UIGuideConst opens by the same number): the dungeon
    /// hub's materials (280, the copy point panel), exp (136, PanelConst.NORMAL_EXTP), gold (137,
    /// PanelConst.NORMAL_GOLD) and five-refine (53) tabs, and the cross-team duel (219).
    /// </summary>
    public enum ActivityNameType
    {
        FiveRefine = 53,
        DailyDungeonExp = 136,
        DailyDungeonGod = 137,
        CTD = 219,
        DailyDungeon = 280,
    }
}
