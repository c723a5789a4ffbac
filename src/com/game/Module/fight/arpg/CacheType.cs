namespace com.game.module.fight.arpg
{
    /// <summary>
    /// Which side of a cached damage entry a value adds to: damage dealt or damage taken.
    /// </summary>
    public enum CacheType
    {
        Att,
        Def
    }
}
