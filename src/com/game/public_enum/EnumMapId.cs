namespace com.game.public_enum
{
    /// <summary>
    /// Maps named by id. Their ids are named nowhere in the source: -1 to -3 match no map until
    /// they are known.
    /// </summary>
    public enum EnumMapId
    {
        SINGLE_TEAM = -1,
        TOP_USER_BOSS = -2,
        SINGLE_BOSS = -3
    }
}
