using com.game.data;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// A skill being checked for hits: the skill, its action, who uses it and how many of its
    /// damage checks have run.
    /// </summary>
    public class Damage
    {
        public SysSkillBaseVo skillVo;
        public SysSkillActionVo actionVo;
        public Transform transform;
        public int checkedTime;

        public override string ToString()
        {
            return "Damage[skill=" + (skillVo != null ? skillVo.id : 0) + ", checked=" + checkedTime + "]";
        }
    }
}
