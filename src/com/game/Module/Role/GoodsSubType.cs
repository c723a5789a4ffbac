namespace com.game.module.role
{
    /// <summary>
    /// Subtypes of the monster book goods (SysItemVo.subtype) as the book bag sorts them: book
    /// cards, whose exp comes from their SysMonsterBookBase row, and soul stones, whose exp is
    /// their item value.
    /// </summary>
    public enum GoodsSubType
    {
        MonsterBook = 1,
        MonsterSoul = 2,
    }
}
