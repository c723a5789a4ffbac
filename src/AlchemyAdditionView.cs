/*
 * Shows the attribute bonuses the role gets from refined equipment slots. When the view opens,
 * SetAttributeAdditionInfo takes each slot with a nonzero refine level and finds the SysRefine row
 * that matches its position and level. It adds up the values for each attribute id and turns the
 * totals into PKeyValue entries, then into pairs of display name and value text.
 * CreateAttributeItem then copies a hidden template row into the grid once for each pair.
 * m_attrItems tracks the created rows so that ClearItems can destroy them before the next build.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.data;
using Assets.Scripts.com.game.consts;
using com.game.manager;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class AlchemyAdditionView : BaseView<AlchemyAdditionView>
{

    UIGrid m_grid;
    GameObject m_prefab;
    Button mask;

    /// <summary>
    /// Rows made by CreateAttributeItem; ClearItems destroys every one and empties the list.
    /// </summary>
    private List<GameObject> m_attrItems = new List<GameObject>();

    protected override void Init()
    {
        base.Init();

        m_grid = FindInChild<UIGrid>("content/grid");
        // The grid's child named "0" is the template; it is hidden below so it only serves as the
        // source for copies.
        m_prefab = NGUITools.FindChild(m_grid.gameObject, "0");
        FindInChild<Button>("btn_close").onClick = OnCloseClick;
        FindInChild<Button>("mask").onClick = OnCloseClick;
        m_prefab.SetActive(false);

    }


    private void OnCloseClick(GameObject go)
    {
        CloseView();
    }

    /// <summary>
    /// 设置属性加成
    /// </summary>
    private void SetAttributeAdditionInfo()
    {
        List<PCustomDataType.PEquipPos> eqiupList = Singleton<RoleMode>.Instance.equipPos;
        List<SysRefine> refineList = BaseDataMgr.instance.GetDataListByType<SysRefine>();
        List<SysRefine> tempList = BaseDataMgr.instance.GetDataListByType<SysRefine>();

        // Key is the attribute id; value is the sum over all refined slots. For example, two slots
        // giving attribute 3 values 10 and 15 leave AttributeDic[3] = 25.
        Dictionary<uint, uint> AttributeDic = new Dictionary<uint, uint>();//属性字典存储
        for (int i = 0; i < eqiupList.Count; i++)
        {
            SysRefine vo = new SysRefine();
            // A refine level of 0 means no refine bonus, so the slot is skipped.
            if (eqiupList[i].refine != 0)
            {
                // The row must match both the slot position and star equal to the slot's refine
                // level.
                vo = refineList.Find(g => g.pos == eqiupList[i].pos && g.star == eqiupList[i].refine);
            }
            else
            {
                continue;//无精炼继续向下继续 
            }
            // Each attribute entry is a pair: [0] is the attribute id and [1] is the amount added.
            for (int j = 0; j < vo.attribute.Length; j++)
            {
                if (AttributeDic.Keys.Contains(vo.attribute[j][0]))
                {
                    AttributeDic[vo.attribute[j][0]] += vo.attribute[j][1];
                }
                else
                {
                    AttributeDic[vo.attribute[j][0]] = vo.attribute[j][1];
                }
            }
        }
        // With no refined slots, no rows are created.
        if (AttributeDic.Count == 0)
        {
            return;
        }
        List<PCustomDataType.PKeyValue> _attr = GetPKeyValueBySysVo(AttributeDic);
        Dictionary<string, string> AttributeString = GetAttrByPKeyValue(_attr);
        CreateAttributeItem(AttributeString);
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        SetAttributeAdditionInfo();
    }

    /// <summary>
    /// 创建属性
    /// </summary>
    /// <param name="Attr">键值为属性名 value为属性值</param>
    private void CreateAttributeItem(Dictionary<string, string> Attr)
    {
        ClearItems();
        // Old rows are destroyed right away, but the new rows and the Reposition call run in a
        // vp_Timer callback 0.01 seconds later, not during this call.
        vp_Timer.In(0.01f, () =>
        {
            foreach (var kvp in Attr)
            {
                GameObject item = NGUITools.AddChild(m_grid.gameObject, m_prefab);
                item.SetActive(true);
                NGUITools.FindInChild<UILabel>(item, "name").text = kvp.Key;
                NGUITools.FindInChild<UILabel>(item, "num").text = kvp.Value;
                m_attrItems.Add(item);
            }
            // Lays out the newly added children in the grid.
            m_grid.Reposition();
        });
    }



    /// <summary>
    /// 清除属性
    /// </summary>
    private void ClearItems()
    {
        for (int i = 0; i < m_attrItems.Count; i++)
        {
            UnityEngine.Object.Destroy(m_attrItems[i]);
        }
        m_attrItems.Clear();
    }


    /// <summary>
    /// 将协议封包里解析的pkeyvalue转换为可用键值对list
    /// </summary>
    /// <param name="attr"></param>
    private Dictionary<string, string> GetAttrByPKeyValue(List<PCustomDataType.PKeyValue> attr)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        for (int i = 0; i < attr.Count; i++)
        {
            // Entries with key 0 produce no row.
            if (attr[i].key == 0) { continue; }
            // Special properties use the alternate name form (second argument true). Their text
            // comes from GetSpecialPropertyByList, which is given the whole list and not just this
            // entry. Two ids that map to the same name overwrite each other.
            if (PlayerConst.IsSpecialPro(attr[i].key))
            {
                dict[PlayerConst.getPropertyNameById((PropertyConst)attr[i].key, true)] = PlayerConst.GetSpecialPropertyByList(attr[i], attr);
            }
            else
            {
                dict[PlayerConst.getPropertyNameById((PropertyConst)attr[i].key)] = attr[i].val.ToString();
            }

        }
        return dict;
    }

    /// <summary>
    ///  将字典key - value 转换为pkeyvalue list
    /// </summary>
    /// <param name="dic"></param>
    public List<PCustomDataType.PKeyValue> GetPKeyValueBySysVo(Dictionary<uint, uint> dic)
    {
        // An empty dictionary gives null, not an empty list; SetAttributeAdditionInfo returns
        // before reaching this case.
        if (dic.Count < 1)
        {
            return null;
        }
        else
        {
            List<PCustomDataType.PKeyValue> pval = new List<PCustomDataType.PKeyValue>();
            foreach (KeyValuePair<uint, uint> vo in dic)
            {
                PCustomDataType.PKeyValue p = new PCustomDataType.PKeyValue();
                p.key = vo.Key;
                p.val = vo.Value;
                pval.Add(p);
            }
            return pval;
        }
    }
}
