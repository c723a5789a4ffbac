namespace com.game.Public.Hud
{
    /// <summary>
    /// Kinds of number or word floating over a display's head: damage (normal, critical, missed,
    /// the player's own, a pet's), HP and MP changes, gains of gold and experience, attribute
    /// changes, a shield, and the three element hits.
    /// </summary>
    public enum HeadInfoItemType
    {
        HP = 1,
        MP = 2,
        Crit = 3,
        Miss = 4,
        MY = 5,
        Pet = 6,
        PetCrit = 7,
        Gold = 8,
        Exp = 9,
        Attr = 10,
        Shield = 11,
        ElemFire = 12,
        ElemThunder = 13,
        ElemIce = 14,
    }
}
