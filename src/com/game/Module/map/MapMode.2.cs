using com.game.data;
using com.game.vo;

namespace com.game.module.map
{
    /// <summary>
    /// MapMode's part that knows the scene's role data.
    /// </summary>
    public partial class MapMode
    {
        /// <summary>
        /// Gives a monster the base attributes of its row in the monster table (hp, attack,
        /// defence, hit, dodge, crit, flex); false when the monster has no row.
        /// </summary>
        public bool GetMonsterBaseAttr(MonsterVo vo)
        {
            if (vo == null)
            {
                return false;
            }
            SysMonsterVo sys = vo.SysMonsterVO;
            if (sys == null)
            {
                return false;
            }
            vo.Hp = sys.hp;
            vo.AttPMin = (uint)sys.att_p_min;
            vo.AttPMax = (uint)sys.att_p_max;
            vo.AttMMin = (uint)sys.att_m_min;
            vo.AttMMax = (uint)sys.att_m_max;
            vo.DefP = (uint)sys.def_p;
            vo.DefM = (uint)sys.def_m;
            vo.Hit = (uint)sys.hit;
            vo.Dodge = (uint)sys.dodge;
            vo.Crit = (uint)sys.crit;
            vo.Flex = (uint)sys.flex;
            return true;
        }
    }
}
