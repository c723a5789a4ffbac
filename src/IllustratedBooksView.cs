/*
 * Builds the paged grid of monster book cards for one category and holds the lookups other views
 * read. Init loads the static tables into maps keyed by bookgrid or type: the first base record
 * per bookgrid, the highest star and level per bookgrid, and the distinct resonance and quality
 * values per type. InitBookData stores the server's owned books, and InitBooks keeps the base
 * records whose bookgrid divided by 100 equals the category. InitPage clones one page per six
 * books and requests the items asynchronously. OnAddComplete fills each item, highlights index 0
 * and refreshes the right pane once the last index arrives. m_curItem is the shared selection read
 * by the detail view and set by items.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
using com.game.Public.core;
using com.game.manager;
using com.u3d.bases.debug;
using com.game.module.test;
using PCustomDataType;
using com.game.Public.Message;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class IllustratedBooksView : BaseView<IllustratedBooksView>
{
    /// <summary>
    /// Index of the page last centred through ChangePage.
    /// </summary>
    uint m_page;
    /// <summary>
    /// Keyed by page index from 0, which ClearItems relies on when it walks keys 0 to Count-1.
    /// </summary>
    private Dictionary<uint, GameObject> m_pageViewDic = new Dictionary<uint, GameObject>();
    UIGrid m_grid;
    UIGrid m_pageGrid;
    public List<IllustratedItem> m_illustratedItems = new List<IllustratedItem>();
    private List<GameObject> m_grids = new List<GameObject>();
    GameObject m_prefab;
    UICenterOnChild centerOnChild;
    uint m_curMaxPage;
    public Dictionary<uint, PMonsterBook> m_list = new Dictionary<uint, PMonsterBook>();
    public IllustratedItem m_curItem = new IllustratedItem();
    public Dictionary<uint, SysMonsterBookBase> m_booksBase = new Dictionary<uint, SysMonsterBookBase>();
    public Dictionary<uint, uint> m_maxlevel = new Dictionary<uint, uint>();
    public Dictionary<uint, uint> m_maxStar = new Dictionary<uint, uint>();
    public Dictionary<uint, List<uint>> m_resLevel = new Dictionary<uint, List<uint>>();
    public Dictionary<uint, List<uint>> m_resQuan = new Dictionary<uint, List<uint>>();
    UILabel m_collectInfo;
    public ulong m_dailyExp = 0;
    public List<PMonsterBook> m_allBookInfo = new List<PMonsterBook>();
    private uint m_curCount;
    protected override void Init()
    {
        base.Init();
        m_grid = this.FindInChild<UIGrid>("PageView/grid");
        m_pageGrid = this.FindInChild<UIGrid>("PageView");
        centerOnChild = m_pageGrid.GetComponent<UICenterOnChild>();

        centerOnChild.onFinished = OnDragFinish;
        
        // The grid's first child is the page template that InitPage clones, and the template
        // itself stays hidden.
        m_prefab = m_grid.transform.GetChild(0).gameObject;
        m_prefab.SetActive(false);
        List<SysMonsterBookBase> list = BaseDataMgr.instance.GetDataListByType<SysMonsterBookBase>();
        for (int i = 0; i < list.Count; i++)
        {
            // Records of type 9 are excluded, and for a repeated bookgrid only the first record is
            // kept.
            if(list[i].type == 9)
                continue;

            if (!m_booksBase.ContainsKey(list[i].bookgrid))
            {
                m_booksBase[list[i].bookgrid] = list[i];
            }
        }
        GetBookGridMaxStar();
        GetBookGridMaxLevel();
        GetBookGridResonanceLevel();
        GetBookGridQuanlityLevel();
        
    }
    
    void SetCollectInfo()
    {
        // Shows the owned count from the server list over the total number of base books, for
        // example "12/40".
        Singleton<IllustratedBookRightView>.Instance.m_collect.text = m_allBookInfo.Count + "/" + m_booksBase.Count.ToString();
    }

    void GetBookGridMaxLevel()
    {
        List<SysMonsterBookLevelUp> levelList = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelUp>();
        for (int i = 0; i < levelList.Count; i++)
        {
            // Keeps the highest level seen per bookgrid; rows with levels 1, 3 and 2 for one
            // bookgrid leave 3.
            if (!m_maxlevel.ContainsKey(levelList[i].bookgrid))
            {
                m_maxlevel[levelList[i].bookgrid] = levelList[i].level;
            }
            else
            {
                if (m_maxlevel[levelList[i].bookgrid] < levelList[i].level)
                    m_maxlevel[levelList[i].bookgrid] = levelList[i].level;
            }
        }
    }

    void GetBookGridMaxStar()
    {
        List<SysMonsterBookStarUp> starList = BaseDataMgr.instance.GetDataListByType<SysMonsterBookStarUp>();
        for (int i = 0; i < starList.Count; i++)
        {
            // Bookgrids in the 900s are skipped, for example 905/100 is 9, which matches the
            // type-9 exclusion in Init.
            if (starList[i].bookgrid / 100 == 9)
                continue;
            if (!m_maxStar.ContainsKey(starList[i].bookgrid))
            {
                m_maxStar[starList[i].bookgrid] = starList[i].star;
            }
            else
            {
                if (m_maxStar[starList[i].bookgrid] < starList[i].star)
                    m_maxStar[starList[i].bookgrid] = starList[i].star;
            }
        }
    }

    void GetBookGridResonanceLevel()
    {
        List<SysMonsterBookLevelres> list = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelres>();
        for (int i = 0; i < list.Count; i++)
        {
            // Collects the distinct level_res values per type in table order, without sorting
            // them.
            if (m_resLevel.ContainsKey(list[i].type))
            {
                if (!m_resLevel[list[i].type].Contains(list[i].level_res))
                {
                    m_resLevel[list[i].type].Add(list[i].level_res);
                }
            }
            else
            {
                m_resLevel[list[i].type] = new List<uint>();
                m_resLevel[list[i].type].Add(list[i].level_res);
            }
        }
    }

    void GetBookGridQuanlityLevel()
    {
        List<SysMonsterBookQualityres> list = BaseDataMgr.instance.GetDataListByType<SysMonsterBookQualityres>();
        for (int i = 0; i < list.Count; i++)
        {
            if (m_resQuan.ContainsKey(list[i].type))
            {
                if (!m_resQuan[list[i].type].Contains(list[i].quality_res))
                {
                    m_resQuan[list[i].type].Add(list[i].quality_res);
                }
            }
            else
            {
                m_resQuan[list[i].type] = new List<uint>();
                m_resQuan[list[i].type].Add(list[i].quality_res);
            }
        }
    }

    void InitPage(List<SysMonsterBookBase> list)
    {
        ClearItems();
        uint num = (uint)list.Count;
        // Rounds the page count up, so 13 books give 13/6 = 2 with remainder 1, which makes 3
        // pages.
        uint count = num / 6;
        if (num % 6 != 0)
            count += 1;
        m_curMaxPage = count;
        m_curCount = num;
        for (uint i = 0; i < count; i++)
        {
            GameObject obj = null;
            // Clones the whole page template m_grid under the scroll grid, one clone per page.
            obj = NGUITools.AddChild(m_pageGrid.gameObject, m_grid.gameObject);
            m_pageViewDic[i] = obj;
            obj.SetActive(true);
            obj.name = i.ToString();
            // Pages are laid out left to right, one cellWidth apart.
            obj.transform.localPosition = new Vector3(i * m_pageGrid.cellWidth, 0, 0);
            ItemAsynCreater itemAsync = obj.AddComponent<ItemAsynCreater>();
            itemAsync.itemTemplete = NGUITools.FindChild(obj, "item");
            uint itemCount = 6;
            // Only the last page can be short; for 13 books, page 2 holds 13 - 12 = 1 item.
            if (count - 1 == i)
            {
                itemCount = num - i * 6;
            }
            for (uint j = 0; j < itemCount; j++)
            {
                uint index = i * 6 + j;
                // The tuple carries the target grid, the slot within the page, the page, the
                // global index and the base record to OnAddComplete.
                Tuple<UIGrid, uint, uint, uint, SysMonsterBookBase> parm = new Tuple<UIGrid, uint, uint, uint, SysMonsterBookBase>(itemAsync.grid, j, i, index, list[(int)index]);
                itemAsync.AddAsyn<IllustratedItem>(OnAddComplete, parm);
            }
        }
        // After a rebuild the view centres on the first page.
        ChangePage(0);
    }

    public void InitBookData(List<PMonsterBook> list, IllustratedToggleType index = IllustratedToggleType.Wind)
    {
        m_allBookInfo = list;
        for (int i = 0; i < list.Count; i++)
        {
                // Entries are indexed by bookId, but OnAddComplete looks them up by bookgrid, so
                // an owned book only shows when its bookId equals that bookgrid.
                m_list[list[i].bookId] = list[i];
        }
        SetCollectInfo();
        InitBooks(index);
    }

    public void InitBooks(IllustratedToggleType index)
    {
        List<SysMonsterBookBase> curBookList = new List<SysMonsterBookBase>();
        foreach (KeyValuePair<uint, SysMonsterBookBase> item in m_booksBase)
        {
            // The category comes from the hundreds of the bookgrid, so 203 gives 2, which is cast
            // to IllustratedToggleType.
            IllustratedToggleType iTemType = (IllustratedToggleType)(int)(item.Key / 100);
            if (iTemType == index)
            {
                curBookList.Add(item.Value);
            }
        }

        InitPage(curBookList);
    }

    void OnDragFinish()
    {
        try 
        {
            // Page objects are named by their index in InitPage, so the centred name parses back
            // to a page number, and a parse failure is only logged.
            uint index = uint.Parse(centerOnChild.centeredObject.name);
            ChangePage(index);
            Debug.Log("index:" + index);
        }
        catch (System.Exception)
        {
            Debug.Log("ChangePage error:" + centerOnChild.centeredObject.name);
        }
    }

    void ClearItems()
    {
        for (uint i = 0; i < m_pageViewDic.Count; i++)
        {
            Destroy(m_pageViewDic[i]);
        }
        m_pageViewDic.Clear();

        m_illustratedItems.Clear();
        m_pageGrid.Reposition();
    }
    public void ChangePage(uint page)
    {
        if (m_curMaxPage == 0)
            return;
        // A page past the end centres on the last page instead, so with 3 pages a request for page
        // 5 centres on page 2 and m_page is left unchanged.
        if (m_curMaxPage - 1 < page)
        {
            centerOnChild.CenterOn(m_pageViewDic[(m_curMaxPage - 1)].transform);
            return;
        }
        m_page = page;
        // Re-centring is skipped when the page is already centred.
        if (centerOnChild.centeredObject != m_pageViewDic[page].gameObject)
        {
            centerOnChild.CenterOn(m_pageViewDic[page].transform);
        }
    }
    private void OnAddComplete(IllustratedItem itemView, object parm)
    {
        Tuple<UIGrid, uint, uint, uint, SysMonsterBookBase> parmVo = (Tuple<UIGrid, uint, uint, uint, SysMonsterBookBase>)parm;

        SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(parmVo.item5.model);

        // Items are named by their global index across all pages.
        itemView.name = (parmVo.item4).ToString();

        itemView.transform.parent = parmVo.item1.transform;

        itemView.SetBaseData(parmVo.item5);

        // Server data is applied over the base record only for owned books, and the others keep
        // the locked look from SetBaseData.
        if (m_list.ContainsKey(parmVo.item5.bookgrid))
        {
            itemView.SetData(m_list[parmVo.item5.bookgrid]);
        }
        parmVo.item1.Reposition();
        m_illustratedItems.Add(itemView);
        // When the item with the last index arrives, m_curItem becomes the first item in the list
        // and the right pane refreshes. Completion order decides which item that is.
        if (parmVo.item4 == (m_curCount - 1))
        {
            m_curItem = m_illustratedItems[0];
            Singleton<IllustratedBookRightView>.Instance.UpdateViewInfo();
        }
        // The item with index 0 becomes the selection and is highlighted.
        if (parmVo.item4 == 0)
        {
            m_curItem = itemView;
            SetSelectItem(m_curItem);
        }
    }

    public void SetSelectItem(IllustratedItem item)
    {
        for (int i = 0; i < m_illustratedItems.Count; i++)
        {
            // Only the given item is highlighted, and every other item has its highlight turned
            // off.
            m_illustratedItems[i].m_highlight.SetActive(item == m_illustratedItems[i]);
        }
    }
}
