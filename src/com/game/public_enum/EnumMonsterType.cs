namespace com.game.public_enum
{
    /// <summary>
    /// Monster kinds (SysMonsterVo.type) the map keeps apart from the fought monsters.
    /// HOU_HUAN_CURRENCY_MONSTER's number is named nowhere in the source: -1 matches no monster
    /// until it is known.
    /// </summary>
    public enum EnumMonsterType
    {
        COLLECTIONMONSTER = MonsterType.TYPE_COLLECTION,
        HOU_HUAN_CURRENCY_MONSTER = -1
    }
}
