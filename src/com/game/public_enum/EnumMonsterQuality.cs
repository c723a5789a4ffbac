namespace com.game.public_enum
{
    /// <summary>
    /// Monster quality (SysMonsterVo.quality); 3 is a boss, as MonsterConst.TypeBoss.
    /// </summary>
    public enum EnumMonsterQuality
    {
        BOSS = 3
    }
}
