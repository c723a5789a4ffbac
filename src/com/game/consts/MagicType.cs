namespace com.game.consts
{
    /// <summary>
    /// Kinds of HP/MP change a buff report carries.
    /// </summary>
    public enum MagicType : byte
    {
        ENUM_MAGIC_HURT = 1,
        ENUM_MAGIC_RECOVER = 2
    }
}
