/*
 * Shows the details of the book held in IllustratedBooksView.m_curItem. Two toggles switch one
 * label between the base attributes and the level bonus. The pane also shows the star bonus as a
 * percentage, the monster model and one button row per acquisition scene. InitViewInfo opens the
 * view and UpdateInfo rebuilds all of these parts. GetWayItem wraps one scene row, and its button
 * closes the handbook and paths the player to the stored coordinates.
 */
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using com.game.Public.core;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.u3d.bases.debug;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using com.game.vo;
using PCustomDataType;
using com.game.start;
using com.game.autoroad;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class IllustratedDetailView : BaseView<IllustratedDetailView>
{
    UIGrid m_grid;
    GameObject m_prefab;
    GameObject m_monsterParent;
    UILabel m_attrOrLvlAddInfo;
    UILabel m_starAddInfo;
    GameObject m_getWayItem;
    UIGrid m_getWayGrid;
    List<GetWayItem> m_wayItems = new List<GetWayItem>();
    MonsterDisplay m_monModel;

	protected override void Init()
	{
		base.Init();
        m_wayItems.Clear();
        m_grid = this.FindInChild<UIGrid>("approach/Panel/Grid");
        m_prefab = NGUITools.FindChild(m_grid.gameObject, "item");
        m_prefab.SetActive(false);
        FindInChild<UIToggle>("addition/btns/base_attr_btn").onStateChange = OnAttrInfoBtnClick;
        FindInChild<UIToggle>("addition/btns/lvl_add_btn").onStateChange = OnLvlInfoBtnClick;
        m_attrOrLvlAddInfo = FindInChild<UILabel>("addition/attrAndLvl_add/Grid/item/Label");
        m_starAddInfo = FindInChild<UILabel>("addition/star_add/1");
        m_monsterParent = FindChild("model");
        m_getWayGrid = FindInChild<UIGrid>("approach/Panel/Grid");
        m_getWayItem = m_getWayGrid.transform.GetChild(0).gameObject;
        m_getWayItem.SetActive(false);
	}

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
       
        // Setting the toggle to true triggers OnAttrInfoBtnClick, so the base attributes show
        // first on each open.
        FindInChild<UIToggle>("addition/btns/base_attr_btn").value = true;
        SetLevelAddTip();
       
        InitBoss();
    }

    /// <summary>
    /// Each row is read as key then value, and extra columns are ignored; an empty array returns
    /// null instead of an empty list.
    /// </summary>
    public List<PKeyValue> GetPKeyValueBySysVo(uint[][] attribute)
    {
        if (attribute.Length < 1)
            return null;
        List<PKeyValue> list = new List<PKeyValue>();
        for (int i = 0; i < attribute.Length; i++)
        {
            PKeyValue vo = new PKeyValue();
            vo.key = attribute[i][0];
            vo.val = attribute[i][1];
            list.Add(vo);
        }
        return list;
    }

    string GetAttrByPKeyValue(List<PKeyValue> attr)
    {
        string text = string.Empty;
        for (int i = 0; i < attr.Count; i++)
        {
            // Rows with key 0 add no line to the text.
            if (attr[i].key == 0)
                continue;
            // Special properties are formatted from the whole list by GetSpecialPropertyByList,
            // not from their own value alone.
            if (PlayerConst.IsSpecialPro(attr[i].key))
            {
                text += PlayerConst.getPropertyNameById((PropertyConst)(int)attr[i].key, true) + "：";
                text += PlayerConst.GetSpecialPropertyByList(attr[i], attr);
                text += "\n";
                continue;
            }
            text += PlayerConst.getPropertyNameById((PropertyConst)(int)attr[i].key) + "：";
            // Percentage properties go through VoUtils.GetAttr, and all other properties print
            // their raw value.
            if (VoUtils.IsPercent((PropertyConst)(int)attr[i].key))
            {
                text += VoUtils.GetAttr(attr[i].val, 0);
            }
            else
            {
                text += attr[i].val;
            }
            text += "\n";
        }
        return text;
    }

    public void UpdateInfo()
    {
        OnAttrInfoBtnClick(true);
        SetLevelAddTip();
        InitBoss();
        CreateGetWayItem();
    }

    void OnLvlInfoBtnClick(bool state)
    {
        if (state)
        {
            // At level 0 a fixed message replaces the attribute text.
            if (Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.level == 0)
            {
                m_attrOrLvlAddInfo.text = "当前无属性加成";
                return;
            }
            List<SysMonsterBookLevelUp> list = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelUp>();
            // If no row matches, this default instance is what gets passed on.
            SysMonsterBookLevelUp curVo = new SysMonsterBookLevelUp();
            for (int i = 0; i < list.Count; i++)
            { 
                // The first level-up row that matches both the bookgrid and the current level is
                // used.
                if(list[i].bookgrid == Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid
                    && list[i].level == Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.level)
                {
                    curVo = list[i];
                    break;
                }
            }
            List<PKeyValue> attr = GetPKeyValueBySysVo(curVo.attribute);
            string text = GetAttrByPKeyValue(attr);
            m_attrOrLvlAddInfo.text = text;
        }
    } 

    void OnAttrInfoBtnClick(bool state)
    {
        if (state)
        {
            List<PKeyValue> attr = GetPKeyValueBySysVo(Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.attribute);
            string text = GetAttrByPKeyValue(attr);
            m_attrOrLvlAddInfo.text = text;
        }
    }

    void SetLevelAddTip()
    {
        List<SysMonsterBookStarUp> list = BaseDataMgr.instance.GetDataListByType<SysMonsterBookStarUp>();
            SysMonsterBookStarUp cur = null;
            // At star 0 the label shows the fixed 0% text without a table lookup.
            if (Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.star == 0)
            {
                m_starAddInfo.text = "属性加成：0%";
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].bookgrid == Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid
                    && list[i].star == Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.star)
                {
                    cur = list[i];
                    break;
                }
            }
            // star_att is stored in ten-thousandths, so 250 becomes 250 × 0.0001 × 100 = 2.5,
            // which shows as "2.5%".
            string text = (cur.star_att * 0.0001f * 100).ToString() + "%";
            m_starAddInfo.text = "属性加成：" + text;
    }

    void CreateGetWayItem()
    {
        // Rows from the previously shown book are destroyed before the new rows are built.
        ClearItem();
        // Each approach entry is passed to GetWayItem.SetData, which reads the scene id and the x
        // and y positions from it.
        for (int i = 0; i < Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.approach.Length; i++)
        {
            GameObject go = NGUITools.AddChild(m_getWayGrid.gameObject, m_getWayItem);
            go.SetActive(true);
            GetWayItem item = new GetWayItem(go);
            item.SetData(Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.approach[i]);
            m_wayItems.Add(item);
        }
        m_getWayGrid.Reposition();
    }

    void ClearItem()
    {
        for (int i = 0; i < m_wayItems.Count; i++)
        {
            Destroy(m_wayItems[i].m_thisObj);
        }
        m_wayItems.Clear();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
    }

    public void InitViewInfo()
    {
        OpenView();
        UpdateInfo();
    }

    void InitBoss()
    {
        uint modelId = Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.model;
        MonsterVo _vo = new MonsterVo();
        _vo.Type = 400;
        _vo.monsterId = modelId;
        // If the model id has no monster record, the method returns and the previous model stays
        // in place.
        if (_vo.SysMonsterVO == null)
            return;
        // Only one model is kept, so the old one is destroyed before a new one is created.
        if(m_monModel != null)
        {
            GameObject.Destroy(m_monModel.gameObject);
            m_monModel = null;
        }
        m_monModel = DisplayCreater.CreateMonster(_vo);
        
        m_monModel.transform.parent = m_monsterParent.transform;
        NGUITools.SetLayer(m_monModel.gameObject, LayerMask.NameToLayer("Mode"));
        uint zoom = Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.model_zoom;
        m_monModel.transform.localPosition = new Vector3(129, 14, -225);
        m_monModel.transform.localEulerAngles = new Vector3(0, 140, 0);
        // model_zoom gives a uniform scale on all three axes.
        m_monModel.transform.localScale = new Vector3(zoom, zoom, zoom);
    }
}

/// <summary>
/// Wraps one cloned acquisition row and remembers the scene and position that its go button travels
/// to.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GetWayItem
{
    public GameObject m_thisObj;
    UILabel m_sceneName;
    uint m_sceneId;
    uint posX;
    uint posY;

    public GetWayItem(GameObject obj)
    {
        m_thisObj = obj;
        m_sceneName = NGUITools.FindInChild<UILabel>(m_thisObj, "name");
    }

    void OnGoSceneButtonClick(GameObject go)
    {
        // The handbook closes before auto-pathing starts.
        Singleton<IllustratedHandbookView>.Instance.CloseView();

        RunPathVo vo = new RunPathVo(m_sceneId, posX, posY, string.Empty, string.Empty, 1);
        AutoRoad.intance.moveTo(vo, null, false);
    }

    public void SetData(uint[] info)
    {
        // The first three entries are the scene id, x and y, and the scene id also selects the map
        // record whose name is shown.
        m_sceneId = info[0];
        posX = info[1];
        posY = info[2];
        SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>(m_sceneId);
        m_sceneName.text = vo.name;
        // The click handler is assigned on each SetData call, which replaces any earlier
        // assignment.
        NGUITools.FindInChild<Button>(m_thisObj, "go_btn").onClick = OnGoSceneButtonClick;
        
    }
}
