namespace com.u3d.bases.consts
{
    /// <summary>
    /// Kinds of display, the values of DisplayVo.Type: a player role is 100 and an NPC 200 (as
    /// DisplayCreater and NpcMgr set them).
    /// </summary>
    public class ActionType
    {
        public const int ROLE = 100;
        /// <summary>
        /// A player role taking part in a camp war.
        /// </summary>
        public const int WARROLETYPE = 101;
        public const int NPC = 200;
        /// <summary>
        /// A monster soul (SoulVo).
        /// </summary>
        public const int MONSTERSOUL = 600;
    }
}
