/*
 * Shows one monster book card in the grid. SetBaseData must be called first because it runs init,
 * which finds the child widgets, and it shows the card as unowned with a mask. SetData then
 * applies the server record, removes the mask and marks the card as owned. A click makes this card
 * the shared m_curItem, refreshes the right pane and moves the highlight here.
 */
using UnityEngine;
using com.game.data;
using com.game.Public.core;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class IllustratedItem : MonoBehaviour
{
    public UILabel m_name;
    public UILabel m_lvl;
    public UILabel m_starCount;
    public GameObject m_monsterIcon;
    GameObject m_mask;
    
    public IllustratedToggleType m_type;
    public SysMonsterBookBase m_baseInfo;
    public PMonsterBook bookInfo = new PMonsterBook();
    public bool m_isOwner;
    public GameObject m_highlight;

    UISprite m_qualityIcon;
    
    /// <summary>
    /// Caches the child widgets by path and attaches the click button, reusing a Button that is
    /// already there.
    /// </summary>
    void init()
    {
        m_lvl = NGUITools.FindInChild<UILabel>(gameObject,"lvl_bg/lvl");
        m_name = NGUITools.FindInChild<UILabel>(gameObject, "name_bg/name");
        m_starCount = NGUITools.FindInChild<UILabel>(gameObject, "star/num");
        m_monsterIcon = NGUITools.FindChild(gameObject, "monster_icon");
        m_mask = NGUITools.FindChild(gameObject, "dis_mask");
        m_highlight = NGUITools.FindChild(gameObject, "highlight");
        m_qualityIcon = NGUITools.FindInChild<UISprite>(gameObject,"tag");
        NGUITools.AddMissingComponent<Button>(gameObject).onClick = OnItemClick;
    }
    
    /// <summary>
    /// Redraws the level and star labels from bookInfo after it changes.
    /// </summary>
    public void UpdateInfo()
    {
        m_lvl.text = bookInfo.level.ToString();
        m_starCount.text = bookInfo.star.ToString();
    }

    void OnItemClick(GameObject go)
    {
         Singleton<IllustratedBooksView>.Instance.m_curItem = this;
         Singleton<IllustratedBookRightView>.Instance.UpdateViewInfo();
         Singleton<IllustratedBooksView>.Instance.SetSelectItem(this);
    }

    public void SetData(PMonsterBook msg)
    {
        bookInfo = msg;
        // The base record is reloaded using the first card's goodsId, so msg.card must hold at
        // least one entry.
        m_baseInfo = BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(msg.card[0].goodsId);
        m_lvl.text = bookInfo.level.ToString();
        m_isOwner = true;
        m_starCount.text = bookInfo.star.ToString();
        m_mask.SetActive(false);
        SetQualityIcon();
    }

    public void SetBaseData(SysMonsterBookBase baseInfo)
    {
        init();
        m_baseInfo = baseInfo;
        // The icon's sprite name is the card id inside the MonsterManual atlas.
        UISprite sprite = NGUITools.AddMissingComponent<UISprite>(m_monsterIcon);
        sprite.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("MonsterManual");
        sprite.spriteName = baseInfo.card.ToString();
        m_isOwner = false;
        m_mask.SetActive(true);
        m_type = (IllustratedToggleType)(int)baseInfo.type;
        SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(baseInfo.model);
        // The name label is set only when a monster record exists, and otherwise it keeps its
        // previous text.
        if (vo != null)
        {
            m_name.text = vo.name;
        }
        SetQualityIcon();
    }
    
    void SetQualityIcon()
    {
        string iconName = string.Empty;
        // Each quality maps to one tag sprite, and All or an unlisted quality sets an empty sprite
        // name.
        switch ((BookQuanlity)(int)m_baseInfo.quality)
        {
            case BookQuanlity.White:
                iconName = "gwtj_bianlitie_w";
                break;
            case BookQuanlity.Blue:
                iconName = "gwtj_bianlitie_b";
                break;
            case BookQuanlity.Violet:
                iconName = "gwtj_bianlitie_p";
                break;
            case BookQuanlity.Orange:
                iconName = "gwtj_bianlitie_o";
                break;
            case BookQuanlity.Green:
                iconName = "gwtj_bianlitie_g";
                break;
            case BookQuanlity.Red:
                iconName = "gwtj_bianlitie_r";
                break;
            case BookQuanlity.All:
                break;
            default:
                break;
        }
        m_qualityIcon.spriteName = iconName;
    }
}
