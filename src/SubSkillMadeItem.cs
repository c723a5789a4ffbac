using com.game.data;
using UnityEngine;
using XLua;

/// <summary>
/// One product row of the random crafting list: icon, name and the nutrition it needs. The row is
/// marked while the nutrition placed in the material slots reaches that value.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class SubSkillMadeItem
{
    public GameObject m_thisObj;
    public SysSubjobGoods m_jobGoods;

    ItemContainer m_icon;
    UILabel m_name;
    UILabel m_nutriNum;
    GameObject m_canMadeObj;

    public SubSkillMadeItem(GameObject obj)
    {
        m_thisObj = obj;
        m_icon = NGUITools.FindChild(m_thisObj, "icon").AddMissingComponent<ItemContainer>().initContainer();
        m_name = NGUITools.FindInChild<UILabel>(m_thisObj, "name");
        m_nutriNum = NGUITools.FindInChild<UILabel>(m_thisObj, "value");
        m_canMadeObj = NGUITools.FindChild(m_thisObj, "select");
    }

    public void SetData(SysSubjobGoods jobGoods)
    {
        m_jobGoods = jobGoods;
        m_icon.setGoods(jobGoods.item_show, 0);
        m_icon.updateGoodsSprite();
        m_name.text = jobGoods.name;
        m_nutriNum.text = "营养值：" + jobGoods.value;
    }

    /// <summary>
    /// Marks the row when nutri reaches the product's value: with value 30, nutri 31 marks it and
    /// nutri 29 does not.
    /// </summary>
    public void CheckMadeState(uint nutri)
    {
        m_canMadeObj.SetActive(nutri >= m_jobGoods.value);
    }
}
