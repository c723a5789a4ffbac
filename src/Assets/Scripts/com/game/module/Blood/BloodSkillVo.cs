using com.game.data;

namespace Assets.Scripts.com.game.module.Blood
{
    /// <summary>
    /// One bloodline skill: the learned one when isActive, else the one that can be learned.
    /// </summary>
    public class BloodSkillVo
    {
        public bool isActive;

        /// <summary>
        /// 技能id
        /// </summary>
        public uint id;

        public SysSkillBaseVo skill;

        /// <summary>
        /// 血脉类型
        /// </summary>
        public uint type;

        public uint exp;
    }
}
