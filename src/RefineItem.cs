/*
 * Drives one refine slot in the UI by binding the slot's sprite, name label, level label and
 * hidden attribute panel, all found under the GameObject passed to the constructor. A click hands
 * the whole wrapper to the refine view's UpdateRefineEquipInfo. SetData stores the
 * equipment-position record and derives the frame sprite and the "+N" label from its refine value.
 * Pressing the slot looks up the refine config row for that position and refine value, turns its
 * attributes into name/value pairs and fills the attribute rows. Releasing the slot hides the
 * panel again.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;
using com.game.data;

public class RefineItem
{
    public GameObject m_thisObj;

    private UISprite m_qualityIcon;

    private UILabel m_partName;

    public PCustomDataType.PEquipPos m_dataInfo;

    private UILabel m_level;

    public ClickHandler handlList;

    private GameObject m_attributePanel;
    private GameObject[] m_attrObjs;

    public RefineItem(GameObject obj)
    {
        m_thisObj = obj;
        m_qualityIcon = m_thisObj.GetComponent<UISprite>();
        m_partName = NGUITools.FindInChild<UILabel>(m_thisObj, "Label");
        // The handler is bound once, at construction, to the refine view singleton; every click on
        // this slot goes there with this wrapper as the argument.
        handlList = new ClickHandler(Singleton<Assets.Scripts.com.game.module.Alchemy.Refine.RefineView>.Instance.UpdateRefineEquipInfo);
        m_level = NGUITools.FindInChild<UILabel>(m_thisObj, "lvl");

        m_attributePanel = NGUITools.FindChild(m_thisObj, "attribute");
        // The panel background sits at depth 12, and OnPress puts the attribute labels at 13 so
        // the text draws above it.
        m_attributePanel.transform.GetComponent<UISprite>().depth = 12;
        // Rows are cached in child order, and OnPress fills them by index in the same order as the
        // attribute list.
        m_attrObjs = new GameObject[m_attributePanel.transform.childCount];
        for (int i = 0; i < m_attributePanel.transform.childCount; i++)
        {
            m_attrObjs[i] = m_attributePanel.transform.GetChild(i).gameObject;
        }

        Button item = NGUITools.AddMissingComponent<Button>(m_thisObj);
        // The clicked GameObject is ignored; the handler gets this wrapper so it can read
        // m_dataInfo and GetName.
        item.onClick = delegate(GameObject x)
        {
            handlList(this);
        };
        item.onPress = OnPress;
    }

    private void OnPress(GameObject go, bool state)
    {
        if (state)
        {
            // With refine 0 the press returns before the panel is shown, but the release still
            // reaches the hide at the end of the method.
            if (m_dataInfo.refine == 0)
            {
                return;
            }
           // Picks the first config row whose pos equals this slot's position and whose star
           // equals its refine value.
           SysRefine data = BaseDataMgr.instance.GetDataListByType<SysRefine>().Find(g => { return g.pos == m_dataInfo.pos && g.star == m_dataInfo.refine; });
           List<PCustomDataType.PKeyValue> list = Assets.Scripts.com.game.consts.PlayerConst.GetPKeyValueBySysVo(data.attribute);
           Dictionary<string, string> itemAttr = Assets.Scripts.com.game.consts.PlayerConst.GetAttrByPKeyValue(list, true);
            List<ItemAttribute> attributeList = new List<ItemAttribute>();
            foreach (var item in itemAttr)
            {
                ItemAttribute attr = new ItemAttribute();
                attr.m_name = item.Key;
                attr.m_content = item.Value;
                attributeList.Add(attr);
            }

            // Only as many rows as there are attributes stay active. With 4 rows and 2 attributes,
            // rows 0 and 1 show and rows 2 and 3 hide.
            for (int i = 0; i < m_attrObjs.Length; i++)
            {
                m_attrObjs[i].SetActive(i < itemAttr.Count);
            }

            for(int i=0;i<attributeList.Count;i++)
            {
                UILabel label = NGUITools.FindInChild<UILabel>(m_attrObjs[i], "name");
                label.text = attributeList[i].m_name;
                label.depth = 13;

                UILabel labelValue = NGUITools.FindInChild<UILabel>(m_attrObjs[i], "num");
                labelValue.text = attributeList[i].m_content;
                labelValue.depth = 13;
                // The x position is -55 + GetWH().x + 5, so a value reporting 40 lands at x = -10;
                // y is fixed at 20.
                labelValue.transform.localPosition = new Vector3(-55f + labelValue.GetWH().x + 5, 20f, 0);
            }
        }
       // Runs on both press and release, so the panel is visible only while the slot is held.
       m_attributePanel.SetActive(state);
    }
    public void SetData(PCustomDataType.PEquipPos data)
    {
        m_dataInfo = data;
        if (data.refine == 0)
        {
            m_qualityIcon.spriteName = "frame_item_w1";
        }
        else
        {

            // Integer division picks the star tier: refine 25 gives 2 and case 2's sprite, and
            // refine 9 gives tier 0.
            this.SetQualityIcon((uint)(data.refine / 10));
        }

        m_level.text = "+" + data.refine;
    }

    private void SetLvlData()
    {
    }
    public void SetQualityIcon(uint star)
    {
        string qualitiyIconStr = string.Empty;
        // Tiers 5, 6 and anything higher all map to the same frame sprite.
        switch (star)
        {
            case 0:
                qualitiyIconStr = "frame_item_g1";
                break;
            case 1:
                qualitiyIconStr = "frame_item_b1";
                break;
            case 2:
                qualitiyIconStr = "frame_item_p1";
                break;
            case 3:
                qualitiyIconStr = "frame_item_o1";
                break;
            case 4:
                qualitiyIconStr = "frame_item_r1";
                break;
            case 5:
                qualitiyIconStr = "frame_item_y1";
                break;
            case 6:
                qualitiyIconStr = "frame_item_y1";
                break;
            default:
                qualitiyIconStr = "frame_item_y1";
                break;
        }
        m_qualityIcon.spriteName = qualitiyIconStr;
    }

    public string GetName()
    {
        return m_partName.text;
    }

    public delegate void ClickHandler(RefineItem equipInfo);
}

public class ItemAttribute
{
    public string m_name;
    public string m_content;
    public ItemAttribute() { }
}
