/*
 * Shows the star-up panel for the book currently selected in
 * IllustratedBooksView.Instance.m_curItem. It reads SysMonsterBookStarUp rows matched by that
 * book's bookgrid and star, for the current star and the next one. From them it fills the star
 * icons, the current and next attribute percentages, the success rate, and the cost frames for up
 * to two goods. Init must run first, because every later method uses the children, labels and
 * arrays it caches. The star-up button sends a 129_3 request carrying only the grid id.
 */
using System;
using System.Collections.Generic;
using Proto;
using Assets.Scripts.com.game.consts;
using static com.game.AppNet;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using Com.Game.Module.Role;
using XLua;

/// <summary>
/// desc：型录升阶界面
/// </summary>
[Hotfix]
public class IllustratedPromoteLevelView : BaseView<IllustratedPromoteLevelView>
{
    /// <summary>
    /// 当前属性Label
    /// </summary>
    private UILabel m_curAttrLabel;
    /// <summary>
    /// 下一阶属性Label
    /// </summary>
    private UILabel m_nextAttrLabel;

    /// <summary>
    /// 当前级星级显示icon父物体
    /// </summary>
    List<GameObject> m_curStar = new List<GameObject>();
    /// <summary>
    /// Shows the next star's success rate, built from suc_write in SetUIData.
    /// </summary>
    private UILabel m_probability;
    /// <summary>
    /// 下一极星级显示icon父物体
    /// </summary>
    List<GameObject> m_nextStar = new List<GameObject>();
    /// <summary>
    /// 用来显示需要消耗道具的icon
    /// </summary>
    public GameObject[] m_frameIcon = new GameObject[2];

    /// <summary>
    /// ItemContainer components of the cost frames; UpdateGoodsNum appends one per frame on each
    /// call.
    /// </summary>
    public List<ItemContainer> m_itemContainer = new List<ItemContainer>();

    /// <summary>
    /// Parent frames of the two cost items; UpdateGoodsNum moves the first frame and shows or hides
    /// the second.
    /// </summary>
    GameObject[] m_additems = new GameObject[2];

    /// <summary>
    /// Star-up row for the next star, set by SetAddItemInfo and read by UpdateGoodsNum for cost
    /// goods ids and amounts.
    /// </summary>
    SysMonsterBookStarUp m_lvlBook;
    /// <summary>
    /// 初始化打开界面
    /// </summary>
    public void InitOpen()
    {
        // Opens the view, then fills stars, attributes and costs directly.
        OpenView();
        this.SetUIData();
        this.SetAddItemInfo();
    }

    protected override void Init()
    {
        base.Init();

        // Empties both lists so they hold only the slots found below.
        m_curStar.Clear();
        m_nextStar.Clear();
        GameObject cur = FindChild("stars/cur_stars");
        // Each child of cur_stars is one star slot; SetStarIcon toggles that slot's first child to
        // show it as lit.
        for (int i = 0; i < cur.transform.childCount; i++)
        {
            m_curStar.Add(cur.transform.GetChild(i).gameObject);
        }

        GameObject next = FindChild("stars/next_stars");
        for (int i = 0; i < next.transform.childCount; i++)
        {
            m_nextStar.Add(next.transform.GetChild(i).gameObject);
        }

        GameObject itemIcon = FindChild("add_item/frame1/itemIcon");
        m_frameIcon[0] = itemIcon;
        GameObject secItemIcon = FindChild("add_item/frame2/itemIcon");
        // Index 0 and 1 of m_additems line up with m_frameIcon, so frame i holds the icon for
        // goods i.
        m_additems[0] = FindChild("add_item/frame1");
        m_additems[1] = FindChild("add_item/frame2");
        m_frameIcon[1] = secItemIcon;
        m_curAttrLabel = FindInChild<UILabel>("Attr/cur_attr/1");
        m_nextAttrLabel = FindInChild<UILabel>("Attr/next_attr/1");

        Button m_btn = FindInChild<Button>("add_item/star_up_btn");
        // Only the first star-up button is wired; clicking it sends the request for the current
        // book grid.
        m_btn.onClick = this.OnStarUpClick;
        m_probability = FindInChild<UILabel>("add_item/odds_num");
    }

    private void OnStarUpClick(GameObject go)
    {
        // The grid id comes from the book selected in IllustratedBooksView and is narrowed to
        // ushort for the protocol writer.
        uint gridId = IllustratedBooksView.Instance.m_curItem.m_baseInfo.bookgrid;
        var write = Proto.Module_129.write_129_3((ushort)gridId);
        gameNet.send(write);
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        this.SetUIData();
        this.SetAddItemInfo();
    }
    private void SetUIData()
    {
        // The top row shows the current star count and the bottom row shows one more, so the
        // player sees the result of a successful star-up.
        this.SetStarIcon(m_curStar, IllustratedBooksView.Instance.m_curItem.bookInfo.star);
        this.SetStarIcon(m_nextStar, IllustratedBooksView.Instance.m_curItem.bookInfo.star + 1);
        SysMonsterBookStarUp curBookStarUpInfo = this.GetBookStarUpInfoByStar(IllustratedBooksView.Instance.m_curItem.bookInfo.star);
        SysMonsterBookStarUp nextBookStarUpInfo = this.GetBookStarUpInfoByStar(IllustratedBooksView.Instance.m_curItem.bookInfo.star + 1);
        if (nextBookStarUpInfo != null)
        {
            
            // Config values are in hundredths of a percent: suc_write 2500 becomes 25 and the
            // label reads "25%".
            m_probability.text = (nextBookStarUpInfo.suc_write * 0.01).ToString() + "%";
            SetAttrTip((nextBookStarUpInfo.star_att * 0.01).ToString() + "%", m_nextAttrLabel);
        }
        else
        {
            // No row exists for star + 1, so the book is at its top star and the next label gets
            // the max-star text instead of a bonus.
            SetAttrTip("当前星级已达最大等级", m_nextAttrLabel);
        }

        if (curBookStarUpInfo != null)
        {
            SetAttrTip((curBookStarUpInfo.star_att * 0.01).ToString() + "%", m_curAttrLabel);
        }
        else
        {
            SetAttrTip("当前星级无加成", m_curAttrLabel);
        }

    }

    private SysMonsterBookLevelUp GetBookLevelUpInfoByLevel(uint level)
    {
        List<SysMonsterBookLevelUp> gridList = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelUp>();
        // List.Find returns the first row for the current grid at the given level, or null if none
        // matches.
        return gridList.Find(delegate(SysMonsterBookLevelUp g)
        {
            return g.bookgrid == IllustratedBooksView.Instance.m_curItem.m_baseInfo.bookgrid && g.level == level;
        });
    }

    private SysMonsterBookStarUp GetBookStarUpInfoByStar(uint star)
    {
        List<SysMonsterBookStarUp> gridList = BaseDataMgr.instance.GetDataListByType<SysMonsterBookStarUp>();
        // Same lookup on star rows; SetUIData relies on the null result to tell that a star has no
        // row.
        return gridList.Find(delegate(SysMonsterBookStarUp g)
        {
            return g.bookgrid == IllustratedBooksView.Instance.m_curItem.m_baseInfo.bookgrid && g.star == star;
        });
    }

    private void SetStarIcon(List<GameObject> stars, uint starCount)
    {
        // Caps the lit count at the number of slots, so a star of 7 with 5 slots lights all five.
        if (starCount > stars.Count)
        {
            starCount = (uint)stars.Count;
        }
        for (int i =0 ; i < stars.Count; i++)
        {
            // A slot is lit when its index is below the count: with starCount 3, slots 0, 1 and 2
            // are on and the rest are off.
            stars[i].transform.GetChild(0).gameObject.SetActive(starCount > i);
        }
    }

    private void SetAddItemInfo()
    {
        List<SysMonsterBookStarUp> list = BaseDataMgr.instance.GetDataListByType<SysMonsterBookStarUp>();
        SysMonsterBookStarUp cls = new SysMonsterBookStarUp();
        for (int i = 0; i < list.Count; i++)
        {
            // Picks the first row for this grid whose star is one above the current star, that is,
            // the cost of the next star-up.
            if (IllustratedBooksView.Instance.m_curItem.m_baseInfo.bookgrid == list[i].bookgrid
                && IllustratedBooksView.Instance.m_curItem.bookInfo.star + 1 == list[i].star) { 
                cls = list[i];
                m_lvlBook = cls;
                break;
            }
        }
        // Refreshes the cost frames from the row just stored in m_lvlBook.
        UpdateGoodsNum();
    }

    public void UpdateGoodsNum()
    {
        uint[] id = new uint[] { m_lvlBook.goods1,  m_lvlBook.goods2};
        uint[] num = new uint[] { m_lvlBook.num1, m_lvlBook.num2 };
        // A num2 of 0 means the star-up costs one goods, so the first frame is moved to x 128 and
        // the second frame is hidden; otherwise the first frame sits at x 52 beside the second.
        if (m_lvlBook.num2 == 0)
        {
            m_additems[0].transform.localPosition = new Vector3(128, -82, 0);
            m_additems[1].SetActive(false);
        }
        else
        {
            m_additems[0].transform.localPosition = new Vector3(52, -82, 0);
            m_additems[1].SetActive(true);
        }
        // Both entries are always filled, even when the second frame is hidden.
        for (int i = 0; i < id.Length; ++i)
        {
            ItemContainer iconItem = m_frameIcon[i].AddMissingComponent<ItemContainer>().initContainer();
            m_itemContainer.Add(iconItem);
            iconItem.setGoods(id[i], 0, true);
            iconItem.updateGoodsSprite();
            // Label reads bag count over required amount, for example "3/5" with 3 owned and num1
            // 5.
            m_frameIcon[i].FindInChild<UILabel>("Label").text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id[i], -1) + "/" + num[i];
        }
    }
    #region 外部调用 ****************************

    /// <summary>
    /// 外部强制调用
    /// </summary>
    public void InitViewInfo()
    {
        // Only opens the view; filling the panel is left to what runs after the view opens.
        OpenView();
        
    }
    #endregion



    #region 内部函数========================================
    private void SetAttrTip(string str,UILabel label)
    {
        label.text = str;
    }
   
    /// <summary>
    /// 将数组值装成PKeyValue对象列表
    /// </summary>
    public List<PCustomDataType.PKeyValue> GetPKeyValueBySysVo(uint[][] attribute)
    {

        // An empty attribute array gives null instead of an empty list.
        if (attribute.Length < 1)
        {
            return null;
        }
        List<PCustomDataType.PKeyValue> ret = new List<PKeyValue>();
        for (int i = 0; i < attribute.Length; i++)
        {
            PCustomDataType.PKeyValue pv = new PKeyValue();
            // Each inner array is a pair: element 0 is the property id and element 1 its value, so
            // [[1,100],[2,50]] gives two pairs.
            pv.key = attribute[i][0];
            pv.val = attribute[i][1];
            ret.Add(pv);
        }
        return ret;
    }


    string GetAttrByPKeyValue(List<PCustomDataType.PKeyValue> attr)
    {
        string str = string.Empty;
        for (int i = 0; i < attr.Count; i++)
        {
            //特殊属性处理
            if (PlayerConst.IsSpecialPro(attr[i].key))
            {
                // Special properties use the name form requested with true. Their value text comes
                // from the whole list, so it can depend on the other pairs.
                str += PlayerConst.getPropertyNameById((PropertyConst)attr[i].key, true) + "：";
                str += PlayerConst.GetSpecialPropertyByList(attr[i],attr);
                str += "\n";
                continue;
            }

            // Every non-special line reads name, a full-width colon, then the value, ended by a
            // newline.
            str += PlayerConst.getPropertyNameById((PropertyConst)attr[i].key, false) + "：";

            // Percent properties are formatted as a percent of attr[i].val.
            if (VoUtils.IsPercent((PropertyConst)attr[i].key))
            {
                str += VoUtils.GetAttr(attr[i].val, 0);
            }
            else
            {
                str += attr[i].val;
            }
            str += "\n";
        }
        return str;
    }
    #endregion
}
