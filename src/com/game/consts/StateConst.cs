namespace com.game.consts
{
    /// <summary>
    /// Bits of a role's StateFlag (the server's state word, see BaseRoleVo): 4 sleep, 8 hidden,
    /// 128 collecting, 256 meditating.
    /// </summary>
    public class StateConst
    {
        public const uint SLEEP = 1u << 2;
        public const uint HIDE = 1u << 3;
        /// <summary>
        /// Invisible to others (stealth buff).
        /// </summary>
        public const uint INVISIBLE = 1u << 4;
        public const uint COLLECT = 1u << 7;
        public const uint MEDITATION = 1u << 8;
    }
}
