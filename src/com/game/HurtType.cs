namespace com.game
{
    /// <summary>
    /// How a hit moves its target (ActionVo.HurtType): a plain hit reaction, or knocked up.
    /// </summary>
    public enum HurtType
    {
        HURT_DOWN_TYPE_NONE = 0,
        HURT_DOWN_TYPE_HIT = 1,
        HURT_DOWN_TYPE_UP = 2
    }
}
