/*
 * Wraps one left-hand skill toggle: SetData fills its name, icon and skill data from a
 * PSubjobSkill and the matching SysSubjobLvl row, and turning the toggle on passes the item to
 * SubJobSkillView.UpdateClickInfo and makes it that view's current item.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
/// <summary>
/// 生活技能的used
/// </summary>
public class SubSkillItem
{
    public delegate void ClickHandler(SubSkillItem item);

    UILabel m_bgName;
    UILabel m_lightName;

    public GameObject m_thisObj;
    public ItemContainer m_icon;
    GameObject m_selectObj;
    /// <summary>
    /// Bound in the constructor to UpdateClickInfo on the view held by SkillMainView.
    /// </summary>
    public ClickHandler handlList;

    public uint m_useTimes;
    /// <summary>
    /// Set only by a successful SetData; the upgrade flow changes its level in place.
    /// </summary>
    public PSubjobSkill m_jobSkill;

    public SubSkilType m_skillType;

    public  SubSkillSubType m_subSkillType;
    public SubSkillItem(GameObject obj)
    {
        m_thisObj = obj;
        m_bgName = NGUITools.FindInChild<UILabel>(m_thisObj, "background/name");
        m_lightName = NGUITools.FindInChild<UILabel>(m_thisObj, "lightground/name");
        m_icon = NGUITools.FindChild(m_thisObj, "icon").gameObject.AddMissingComponent<ItemContainer>().initContainer();
        m_selectObj = NGUITools.FindChild(m_thisObj, "lightground");
        handlList = Singleton<SkillMainView>.Instance.m_subSkillView.UpdateClickInfo;
        m_thisObj.GetComponent<UIToggle>().onStateChange = OnStateChange;
    }

    /// <summary>
    /// Acts only when the toggle turns on. The panel is redrawn before m_curItem is replaced, so
    /// during that redraw m_curItem still holds the previous item.
    /// </summary>
    void OnStateChange(bool state)
    {
        if(state)
        {
            handlList(this);
            Singleton<SkillMainView>.Instance.m_subSkillView.m_curItem = this;
        }
    }

    public void SetData(SubSkilType type, PSubjobSkill jobSkill)
    {
        // The level row is matched on the skill's level, with the skill id used as the row type.
        SysSubjobLvl base_data = BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().Find(g => g.lvl == jobSkill.level && g.type == jobSkill.id);
        if (base_data == null)
        {
            // If no row matches, the error is logged and every field, including m_jobSkill, keeps
            // its previous value.
            UnityEngine.Debug.LogErrorFormat("[kai]type :{0} & level :{1} in SysSubjobLvl is null!", type, jobSkill.level);
        }
        else
        {
            // The name and icon arrays are indexed by SubSkilType minus one.
            string name = base_data.name[(int)type-1];
            m_bgName.text = m_lightName.text = name;
            this.m_skillType = type;
            this.m_subSkillType = (SubSkillSubType)jobSkill.id;
            this.m_jobSkill = jobSkill;

            m_icon.setGoods(base_data.icon[(uint)type - 1], 0, true);
            m_icon.updateGoodsSprite();
        }
    }

    /// <summary>
    /// Repeats the lookup done in SetData using the current level, so it follows level changes;
    /// List.Find returns null when no row matches.
    /// </summary>
    public SysSubjobLvl GetLvlInfo()
    {
        return BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().Find(g => g.lvl == m_jobSkill.level && g.type == m_jobSkill.id);
    }
}
