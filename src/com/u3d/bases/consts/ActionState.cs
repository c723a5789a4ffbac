namespace com.u3d.bases.consts
{
    /// <summary>
    /// Action states, the numbers ActionMgr maps to animation names (0 idel, 1 run, 3 attack1,
    /// 11 die, 19 float, 115 fall, 116 climb, 117 falling, 2003 attack12).
    /// </summary>
    public class ActionState
    {
        public const int IDEL = 0;
        public const int Idle = 0;
        public const int RUN = 1;
        public const int ATTACK1 = 3;
        public const int DIE = 11;
        public const int FLOATING = 19;
        public const int FALL = 115;
        public const int CLIMB = 116;
        public const int FALLING = 117;
        /// <summary>
        /// The attack made in the air (attack12).
        /// </summary>
        public const int JUMP_ATTACK = 2003;
    }
}
