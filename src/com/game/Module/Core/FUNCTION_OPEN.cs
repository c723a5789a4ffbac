namespace Com.Game.Module.Core
{
    /// <summary>
    /// Function ids of the boss panels, as OpenLevelLimitManager.CheckOpenState takes them; the
    /// values are the UIGuideConst ids of the same panels, so they also open them.
    /// </summary>
    public enum FUNCTION_OPEN
    {
        WORK_LEADER = 117,
        BLOOD_BOSS = 364,
        DARK_FIGHT = 497,
        ZORK_BOSS = 498,
        GUILD_BOSS = 512
    }
}
