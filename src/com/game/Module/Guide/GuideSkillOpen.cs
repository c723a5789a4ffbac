using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.vo;

namespace com.game.module.Guide
{
    /// <summary>
    /// 技能开启指引: which skill-bar slots are open. A slot opens when the guide opens it
    /// (SetSkillOpen, remembered on this device) or when the role reaches the level of the slot's
    /// first skill (the lowest SysSkillBaseVo.lvl of the role's job at that position).
    /// </summary>
    public class GuideSkillOpen : Singleton<GuideSkillOpen>
    {
        /// <summary>
        /// The slot whose opening the battle view is to show; -1 when none waits.
        /// </summary>
        public int guideSkillId = -1;

        public bool IsSkillOpen(int slot)
        {
            return LocalVarManager.GetInt("SKILL_OPEN_" + slot) == 1 || MeVo.instance.Level >= GetSkillOpenLevel(slot);
        }

        public void SetSkillOpen(int slot, int state)
        {
            LocalVarManager.SetInt("SKILL_OPEN_" + slot, state);
            if (guideSkillId == slot && state == 1)
            {
                guideSkillId = -1;
            }
        }

        /// <summary>
        /// The role level the slot opens at; int.MaxValue for a slot the job has no skill at.
        /// </summary>
        public int GetSkillOpenLevel(int slot)
        {
            int level = int.MaxValue;
            List<SysSkillBaseVo> list = BaseDataMgr.instance.GetDataListByType<SysSkillBaseVo>();
            if (list == null)
            {
                return level;
            }
            foreach (SysSkillBaseVo vo in list)
            {
                if (vo.position == slot && vo.job == MeVo.instance.job && vo.lvl < level)
                {
                    level = vo.lvl;
                }
            }
            return level;
        }

        /// <summary>
        /// Picks the first slot (1 to 4) the role has reached the level of but that the guide has
        /// not opened yet as guideSkillId.
        /// </summary>
        public void CheckShowGuide()
        {
            guideSkillId = -1;
            for (int slot = 1; slot <= 4; slot++)
            {
                if (LocalVarManager.GetInt("SKILL_OPEN_" + slot) != 1 && MeVo.instance.Level >= GetSkillOpenLevel(slot))
                {
                    guideSkillId = slot;
                    return;
                }
            }
        }
    }
}
