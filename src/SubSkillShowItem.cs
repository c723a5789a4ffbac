/*
 * One cell in the scene-skill list. SetData shows an item's icon and enables its button only once
 * skill 1 has reached the item's level. Clicking the button parses the item's "other" field into
 * numbers and sends the player there with AutoRoad, changing scene first if needed.
 */
using com.game;
using com.game.autoroad;
using com.game.data;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
/// <summary>
/// 右侧展示技能的考具
/// </summary>
public class SubSkillShowItem
{
    public delegate void ClickHandler(SysSubjobLvl jobInfo);
    public  GameObject m_thisObj;
    ItemContainer m_icon;
    Button m_goBtn;
    public ClickHandler handlList;
    UILabel m_lvl;
    public SysItemVo m_itemVo;
    public SubSkillShowItem(GameObject obj)
    {
        m_thisObj = obj;
        m_icon = NGUITools.FindChild(m_thisObj, "icon").gameObject.AddMissingComponent<ItemContainer>().initContainer();
        m_goBtn = NGUITools.FindInChild<Button>(m_thisObj,"go_btn");
        m_goBtn.onClick = OnGoBtnClick;
        m_lvl = NGUITools.FindInChild<UILabel>(m_thisObj, "lvl"); 
    }

    void OnGoBtnClick(GameObject go)
    {
        if (m_itemVo == null)
        {
            return;
        }
         
        // The first value is compared with the current map id, and the next two are passed on to
        // RunPathVo.
        int[] str = StringUtils.GetArrayStringToInt(m_itemVo.other);
        // The skill learning view is closed before any movement starts.
        Singleton<RoleSkillLearnView>.Instance.CloseView();
        if (str[0] == MapParser.Instance.MapId)
        {
            RunPathVo pathVo = new RunPathVo((uint)str[0], (uint)str[1], (uint)str[2], string.Empty, string.Empty, 1, false);
            AutoRoad.intance.moveTo(pathVo, null, false);
        }
        else
        {
            // On a different map, the move is queued in the scene-change callback so it starts
            // only after the new map has loaded.
            Singleton<MapMode>.Instance.changeScene((uint)str[0], true, 0, 0, 0, () =>
            {
                RunPathVo pathVo = new RunPathVo((uint)str[0], (uint)str[1], (uint)str[2], string.Empty, string.Empty, 1, false);
                AutoRoad.intance.moveTo(pathVo, null, false);
            }, false, false, true);
        }
    }

    public void SetData( SysItemVo itemVo)
    { 
        // A null item is logged and ignored, so the cell keeps its earlier m_itemVo and button
        // state.
        if (itemVo == null)
        {
            UnityEngine.Debug.LogError("can not find id{0} in item!");
            return;
        }

        m_itemVo = itemVo;  
        // The required level is always compared against the level of skill 1. Below it, the button
        // shows the level needed and is greyed and disabled.
        if (Singleton<SubJobSkillModel>.Instance.GetCurSkillLevel(1) < itemVo.lvl)
        {
            m_goBtn.label.text = itemVo.lvl + "级";
            m_goBtn.background.IsGray = true;
            m_goBtn.isEnabled = false;
			m_goBtn.TempSetDisableLabelColor(new Color(1, 1, 1), new Color(1, 1, 1));
        }
        else
        {
            m_goBtn.label.text = "前往";
            m_goBtn.label.color = new Color(1, 1, 1);
            m_goBtn.isEnabled = true;
            m_goBtn.background.IsGray = false;
        }
        m_icon.setGoods((uint)itemVo.id, 0, true);
        m_icon.updateGoodsSprite();
    }
   
}
