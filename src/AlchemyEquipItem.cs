/*
 * Binds one equipment-slot widget of the alchemy panel. The constructor finds the widget's child
 * labels, icon and red dot, fills in the slot name and hooks a click that hands the slot's current
 * data to StrengthenView. The full SetInfo must run before clicks carry meaningful data, because
 * the handlers read m_info at click time. That SetInfo also refreshes the icon, attribute heading,
 * level and red dot. The ushort SetInfo overload later changes only the shown level and
 * m_info.stren.
 */
using UnityEngine;
using PCustomDataType;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using com.game.module.test;


public class AlchemyEquipItem
{

    public delegate void ClickHandler(PEquipPos equipInfo);
    UILabel m_equipPart;
    UILabel m_strengthenInfo;
    UILabel m_attributeName;
    public GameObject m_thisObj;
    public uint m_equipPos;
    public PEquipPos m_info;
    UISprite sp_pos;
    ClickHandler handlList;
    private AlchemyType m_curType;
    public PGoods m_goods;
    GameObject m_redPoint;
    public bool showTips;

    //是否还能强化
    public bool CanAlchemy = false;

    public AlchemyEquipItem(GameObject obj, uint pos )
    {   
        m_thisObj = obj;
        m_equipPos = pos;
        m_equipPart = NGUITools.FindInChild<UILabel>(m_thisObj, "wuqi");
        m_strengthenInfo = NGUITools.FindInChild<UILabel>(m_thisObj, "dengji");
        m_attributeName = NGUITools.FindInChild<UILabel>(m_thisObj, "qianghuadengji");
        m_equipPart.text = VoUtils.GetEquipPosName((int)m_equipPos);
        m_redPoint = NGUITools.FindChild(obj, "hhhd");
        m_redPoint.SetActive(false);
        sp_pos = NGUITools.FindInChild<UISprite>(m_thisObj, "icon");
        handlList = new ClickHandler(Singleton<Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenView>.Instance.UpdateEquipInfo);
        // Plain assignment replaces any click handler already on the Button, and the += below then
        // appends ChangeIcon. A click therefore runs UpdateEquipInfo first and then ChangeIcon,
        // both with the same m_info.
        NGUITools.AddMissingComponent<Button>(m_thisObj).onClick = delegate(GameObject x) {
            handlList(m_info);
        };

        NGUITools.AddMissingComponent<Button>(m_thisObj).onClick += delegate(GameObject x)
        {
            Singleton<Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenView>.Instance.ChangeIcon(m_info);
        };

    }

    //提示
    public void UpdateRedPoint()
    {
        // showTips drives only the red dot, while CanAlchemy is a separate AlchemyMode check kept
        // in a public field.
        showTips = Singleton<AlchemyMode>.Instance.CheckEquiptStengethenShowTip(m_info);
        m_redPoint.SetActive(showTips);

        CanAlchemy = Singleton<AlchemyMode>.Instance.CheckEquiptStengethen(m_info);
    }

    public void SetInfo(PEquipPos info,AlchemyType type, PGoods good = null)
    {
        m_info = info;
        
        // Icon sprite names are "pos" followed by the slot number, so pos 3 gives "pos3".
        sp_pos.spriteName = "pos" + info.pos;
        
        SetAttritubeNameByType(type);
        m_strengthenInfo.text = info.stren.ToString();
        m_thisObj.SetActive(true);

        UpdateRedPoint();
    }

    private void SetAttritubeNameByType(AlchemyType type)
    {
        // m_curType starts at the enum's default value, so a first call with that value returns
        // here and leaves the heading as the prefab has it.
        if (type == m_curType) {
            return;
        }
        m_curType = type;
        string target = string.Empty;
        switch (type)
        {
            case AlchemyType.Strengthen:
                target = "强化等级";
                break;
            case AlchemyType.Refine:
                target = "注灵等级";
                break;
            default:
                break;
        }
        m_attributeName.text = target;
    }

    //只改变数值
    public void SetInfo(ushort strengthen)
    {
        m_strengthenInfo.text = strengthen.ToString();
        // Keeps m_info in step with the label so the next click passes the new level.
        m_info.stren = strengthen;

    }

    /// <summary>
    /// 强化的裝備位置
    /// 1:武器  2:衣服  3:头盔  4:腰带  5:鞋子  6:护腕  7:圣物  8:戒指  9:宝珠  10:项链
    /// </summary>
    /// <param name="pos">Position.</param>
    string GetPartNameByPos(uint pos) {
        // Positions outside 1 to 10 fall through the switch and return an empty string.
        string equipName = string.Empty;
        switch(pos) {
            case 1:
                equipName = "武器";
                break;
            case 2:
                equipName = "衣服";
                break;
            case 3:
                equipName = "头盔";
                break;
            case 4:
                equipName = "腰带";
                break;
            case 5:
                equipName = "鞋子";
                break;
            case 6:
                equipName = "护腕";
                break;
            case 7:
		equipName = "圣物";
		break;
            case 8:
		equipName = "戒指";
		break;
            case 9:
		equipName = "宝珠";
		break;
            case 10:
		equipName = "项链";
		break;


        }
        return equipName;
    }

}
