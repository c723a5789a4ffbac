using com.game.data;

namespace Assets.Scripts.com.game.module.Blood
{
    /// <summary>
    /// One bloodline talent as the player holds it: its level, exp toward the next level and the
    /// config row shown for it.
    /// </summary>
    public class TalentVo
    {
        /// <summary>
        /// 当前等级 (0: not learned)
        /// </summary>
        public int curLvl;

        public uint exp;

        /// <summary>
        /// Unlocked by the bloodline level.
        /// </summary>
        public bool isActive;

        /// <summary>
        /// No config row at this level: the talent is at its top.
        /// </summary>
        public bool isFull;

        public SysBloodTalent talent;
    }
}
