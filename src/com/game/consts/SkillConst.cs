using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.vo;

namespace com.game.consts
{
    /// <summary>
    /// Skill groups and the skill list a fighter uses.
    /// </summary>
    public class SkillConst
    {
        /// <summary>
        /// The power-armour group, the one skill usable while skills are forbidden.
        /// </summary>
        public const uint POWER = 99;

        /// <summary>
        /// The skills vo fights with: its normal attacks first (is_normal_attack, in id order), then its
        /// other skills, then the skills its equipment, mount and guarder give. Each id once.
        /// </summary>
        public static List<uint> AddNomalSkillList(BaseRoleVo vo)
        {
            List<uint> list = new List<uint>();
            if (vo == null)
            {
                return list;
            }
            List<uint> others = new List<uint>();
            foreach (uint id in vo.skills)
            {
                SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(id);
                if (skill != null && skill.is_normal_attack)
                {
                    list.Add(id);
                }
                else
                {
                    others.Add(id);
                }
            }
            list.Sort();
            AddAll(list, others);
            AddAll(list, vo.equipSkillList);
            AddAll(list, vo.mountSkillList);
            AddAll(list, vo.guarderSkillList);
            return list;
        }

        private static void AddAll(List<uint> list, List<uint> ids)
        {
            if (ids == null) return;
            foreach (uint id in ids)
            {
                if (id != 0 && !list.Contains(id))
                {
                    list.Add(id);
                }
            }
        }
    }
}
