/*
 * Pairs a skill id with an open flag and looks up the skill's base data on first read, then caches
 * it.
 */
namespace com.game.vo
{
    using com.game.data;
    using com.game.manager;

    public class PetSkillVo
    {
        private SysSkillBaseVo _skillInfo;
        public bool isOpen;
        public uint id;

        public PetSkillVo(uint id, bool isOpen)
        {
            this.id = id;
            this.isOpen = isOpen;
        }

        public SysSkillBaseVo skillInfo
        {
            get
            {
                // A null lookup result is not cached, so every later read tries the lookup again.
                if ((_skillInfo == null))
                {
                    _skillInfo = BaseDataMgr.instance.GetSysSkillBaseVo(id);
                }
                return _skillInfo;
            }
        }
    }
}
