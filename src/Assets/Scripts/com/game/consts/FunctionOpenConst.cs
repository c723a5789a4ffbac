namespace Assets.Scripts.com.game.consts
{
    /// <summary>
    /// 功能开放常量: function-open ids (the id space of UIGuideConst) of the activities the
    /// experience view lists. Where UIGuideConst names the same function its id is used; the rest
    /// are ids from 600 up that nothing else uses.
    /// </summary>
    public enum FunctionOpenConst
    {
        EliteInstanceEntrance = 13,
        HeroInstanceEntrance = 30,
        Quiz = 49,
        HuoDong = 60,
        WorldBoss = 117,
        SilkRoad = 141,
        StarMaze = 156,
        RewardFind = 314,
        TeamInstance = 319,
        HornsOfConquest = 400,
        TrialTower = 402,
        UGDFirst = 600,
        KongLongTown3 = 601,
        KongLongTown4 = 602,
        FirePalace3 = 603,
        LandLordsFood = 604,
        RowsmanBattle1 = 605,
        Englishappeared = 606,
        EliteInstance3 = 607,
        EliteInstance4 = 608,
        TheFallOfLuther = 609,
        CrystalCrisisOfLight = 610,
        DarkCrystalCrisis = 611,
        RobTheFortress = 612,
        Family = 613
    }
}
