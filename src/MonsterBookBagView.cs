/*
 * Shows a paged bag picker for monster books and soul stones and hands the chosen goods to
 * IllustratedPromoteStarView. On open, InitPage builds six pages of 24 empty BagItemView slots
 * through ItemAsynCreater. Once slot 144 reports back, SetItemsInfo fills the slots with sorted
 * goods that pass the type and quality toggles. Clicking a slot toggles its highlight, and
 * CheckExpState blocks any selection that would pass the experience cap held by
 * IllustratedPromoteStarView. A filter change runs UpdateItemsInfo, which keeps highlighted goods
 * ids in m_goodsInfo so the rebuild can re-highlight them; Confirm sends the highlighted goods
 * back and closes.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.role;
using com.game.manager;
using com.game.module.Bag;
using PCustomDataType;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.Public.core;
using com.game.Public.Message;
using com.game.data;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MonsterBookBagView : BaseView<MonsterBookBagView> {


	private UIGrid m_grid;
	private UIGrid m_pageGrid;
	private GameObject m_prefab;
	private UICenterOnChild centerOnChild;

	/// <summary>
	/// Maps each page index to its page GameObject; ChangePage looks pages up here, so keys run
	/// from 0 to m_curMaxPage - 1.
	/// </summary>
	private Dictionary<uint, GameObject> m_pageViewDic = new Dictionary<uint, GameObject>();
	private uint m_page;
	/// <summary>
	/// Number of pages built by InitPage; ChangePage clamps page requests against it.
	/// </summary>
	private uint m_curMaxPage;

	private GameObject m_bookSelectBtnsParent;
	private GameObject m_quanlitySelectBtnsParent;
	private UIToggle[] m_typeToggles;
	private UIToggle[] m_quanlityToggles;
	private BookQuanlity m_curQuanlity = BookQuanlity.All;
	private IllustratedToggleType m_curType = IllustratedToggleType.ShowAll;
	/// <summary>
	/// Ids of goods that were highlighted when a filter changed. SetItemsInfo re-highlights goods
	/// whose id is listed here, and deselecting a goods removes its id.
	/// </summary>
	public List<ulong> m_goodsInfo = new List<ulong>();
	//记录点击状态
	public Dictionary<BagItemView, bool> m_itemClickState = new Dictionary<BagItemView, bool>();
	//存放有多少个是空的
	private List<BagItemView> m_bagEmptyItems = new List<BagItemView>();
	//使用状态(是否为空)
	private Dictionary<BagItemView, bool> m_bagUseInfo = new Dictionary<BagItemView, bool>();
	//存放使用状态的
	private List<BagItemView> m_bagItems = new List<BagItemView>();
	/// <summary>
	/// Page objects created by InitPage; ClearItems destroys them before the next build.
	/// </summary>
	private List<GameObject> objs = new List<GameObject>();
	public override string url 
	{
		get {return "UI/MonsterBookBag/MonsterBookBagView.assetbundle";}
	}

	public override ViewLayer layerType
	{
		get 
	    {
			return ViewLayer.MiddleLayer;
		}
	}

	public override bool isDestroy
	{
		get 
		{
			return true;
		}
	}

	protected override void Init()
	{
		base.Init ();
		m_pageGrid = FindInChild<UIGrid>("windows/handbook/content/PageView");
		m_grid = m_pageGrid.gameObject.FindInChild<UIGrid>("grid");
		// The grid under PageView is only a template that InitPage clones once per page, so it
		// stays hidden.
		m_grid.SetActive(false);
		centerOnChild=m_pageGrid.GetComponent<UICenterOnChild>();
		// Fires after a drag snaps to a page, so OnDragFinish can bring m_page into line.
		centerOnChild.onFinished = OnDragFinish;

		m_prefab = m_grid.transform.GetChild(0).gameObject;
		m_prefab.SetActive(false);


		FindInChild<Button> ("btn_confirm").onClick = OnConfirmClick;
		FindInChild<Button> ("btn_close").onClick = OnCloseButtonClick;

		m_bookSelectBtnsParent = FindChild ("btns_book");
		m_quanlitySelectBtnsParent = FindChild ("btns_quanlity");
		// Both arrays are indexed by enum value and sized as the last member plus one, so ShowAll
		// and All must be the highest values. Indexes with no toggle assigned stay null and are
		// skipped by the loops below.
		m_typeToggles = new UIToggle[System.Convert.ToInt32(IllustratedToggleType.ShowAll) + 1];
		m_quanlityToggles=new UIToggle[System.Convert.ToInt32(BookQuanlity.All) + 1];

		m_quanlityToggles[(uint)BookQuanlity.Green] = FindInChild<UIToggle>("btns_quanlity/green");
		m_quanlityToggles[(uint)BookQuanlity.White] = FindInChild<UIToggle>("btns_quanlity/white");
		m_quanlityToggles[(uint)BookQuanlity.Red] = FindInChild<UIToggle>("btns_quanlity/red");
		m_quanlityToggles[(uint)BookQuanlity.Violet] = FindInChild<UIToggle>("btns_quanlity/vio");
		m_quanlityToggles[(uint)BookQuanlity.Orange] = FindInChild<UIToggle>("btns_quanlity/orange");
		m_quanlityToggles[(uint)BookQuanlity.Blue] = FindInChild<UIToggle>("btns_quanlity/blue");
		m_quanlityToggles[(uint)BookQuanlity.All] = FindInChild<UIToggle>("btns_quanlity/all");


		m_typeToggles[(uint)IllustratedToggleType.Wind] = FindInChild<UIToggle> ("btns_book/wind");
		m_typeToggles[(uint)IllustratedToggleType.Ground] = FindInChild<UIToggle> ("btns_book/ground");
		m_typeToggles[(uint)IllustratedToggleType.Water] = FindInChild<UIToggle>("btns_book/water");
		m_typeToggles[(uint)IllustratedToggleType.Fire] = FindInChild<UIToggle>("btns_book/fire");
		m_typeToggles[(uint)IllustratedToggleType.ShowAll] = FindInChild<UIToggle> ("btns_book/all");


		FindInChild<Button> ("btn_book").onClick = OnBtnBookClick;
		FindInChild<Button> ("btn_quanlity").onClick = OnBtnQuanlityClick;

		for (uint i = 0; i < m_typeToggles.Length; i++)
		{
			if (m_typeToggles[i] != null)
			{
				m_typeToggles[i].onStateChange = OnTypeToggleChangedHandler;
			}
		}

		for (uint i = 0; i < m_quanlityToggles.Length; i++)
		{
			if (m_quanlityToggles[i] != null)
			{
				m_quanlityToggles[i].onStateChange = OnQuanlityToggleChangedHandler;
			}
		}
		FindInChild<Button>(string.Empty);
	}
	
	private void OnBtnQuanlityClick(GameObject go)
	{
		m_quanlitySelectBtnsParent.SetActive (!m_quanlitySelectBtnsParent.activeSelf);
	}

	private void OnBtnBookClick(GameObject go)
	{
		m_bookSelectBtnsParent.SetActive (!m_bookSelectBtnsParent.activeSelf);
	}

	private void OnQuanlityToggleChangedHandler(bool state)
	{
		if (state)
		{	
		   // UIToggle.current is the toggle that raised the event, and its array index is cast
		   // back to the quality. Only the toggle switching on acts, and picking the current value
		   // does not rebuild.
		   for (int i = 0; i < m_quanlityToggles.Length; i++)
		   {
				if (m_quanlityToggles[i] == UIToggle.current)
				{
					if(i!=(int)m_curQuanlity)
					{
					   m_curQuanlity = (BookQuanlity)i;
					   UpdateItemsInfo();
					}
					break;
				}
		   }
		}
	}

	private void OnTypeToggleChangedHandler(bool state)
	{
		if (state)
		{
			for (int i = 0; i < m_typeToggles.Length; i++)
			{
				if (m_typeToggles[i] == UIToggle.current)
				{
					// Same lookup as the quality handler: the sender's index becomes the type
					// filter.
					if(m_curType!=(IllustratedToggleType)i)
					{
					   m_curType = (IllustratedToggleType)i;
					   UpdateItemsInfo();
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns whether adding goodsid on top of the goods in list would pass the experience cap. A
	/// soul stone candidate returns false before any totals are computed. Otherwise each listed
	/// soul stone adds its parsed value string and each listed book adds its
	/// SysMonsterBookBase.exp.
	/// </summary>
	private bool CheckExpState(uint goodsid,List<PGoods> list,bool send)
	{
		SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo> (goodsid);
		if (sysItemVo.subtype == (int)GoodsSubType.MonsterSoul)//魂石 按数量计算
		{
			return false;
		}
		else
		{
			uint totalExp=0;
			for (int i = 0; i < list.Count; i++) 
			{
				SysItemVo _item = BaseDataMgr.instance.GetDataById<SysItemVo> (list [i].goodsId);
				if(_item.subtype==(int)GoodsSubType.MonsterSoul)
				{
					totalExp += uint.Parse (_item.value);
				}
				else
				{
					totalExp += BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(list[i].goodsId).exp;
				}
			}
			uint addExp = BaseDataMgr.instance.GetDataById<SysMonsterBookBase> (goodsid).exp;
			// For example, current 100, preview 20, listed 50 and candidate 40 against a cap of
			// 200 give 210 > 200, so the result is true. send only decides whether the over-limit
			// message is shown.
			bool isOver=(Singleton<IllustratedPromoteStarView> .Instance .m_curExp +Singleton<IllustratedPromoteStarView> .Instance .PreviewExp+totalExp+addExp
				> Singleton<IllustratedPromoteStarView> .Instance .m_maxExp);
			if(isOver)
			{
				if(send)
				{
					MessageManager.Show("超过每日经验上限", MessageManager.ShowType.FAST);
				}
			}
			return isOver;
		} 
	}

	private void OnCloseButtonClick(GameObject go)
	{
		this.CloseView ();
	}

	private void OnConfirmClick(GameObject go)
	{
		string log = string.Empty;
		List<PGoods> list = new List<PGoods> ();
		foreach (KeyValuePair<BagItemView,bool> state in m_itemClickState) 
		{
			if(state.Value)//将需要使用的加入列表
			{
				list.Add(state.Key.pGoods);
			}
		}
		// Only highlighted entries are sent; SetFrameIcon gets false here and true from
		// AutoSelectItem.
		Singleton<IllustratedPromoteStarView>.Instance.SetFrameIcon(list, false);
		CloseView ();
	}

	/// <summary>
	/// Collects the goods that are currently highlighted. OnItemClic uses this list as the running
	/// total for the cap check.
	/// </summary>
	private List<PGoods> GetClickPgoodInfo()
	{
		List<PGoods> list = new List<PGoods> ();
		foreach (KeyValuePair<BagItemView,bool> state in m_itemClickState) 
		{
			if (state.Value) 
			{
				list.Add (state.Key.pGoods);
			}
		}
		return list;
	}

	/// <summary>
	/// Picks soul stones and monster books from the whole bag without touching the slots, and
	/// passes them to SetFrameIcon with true.
	/// </summary>
	public void AutoSelectItem()
	{
		Dictionary<int,PGoods> m_goodsDic;
		m_goodsDic = GoodsMode.Instance.GetPGoodsByCategory(GoodsMode.BagCategory.All);
		if(m_goodsDic.Count==0)
		{
			MessageManager.Show("没有可以使用的物品", MessageManager.ShowType.FAST);
			return;
		}
		
        List<PGoods> gList=new List<PGoods>();
		// Goods already marked as used in IllustratedPromoteStarView are gathered so they are not
		// picked twice.
		for (int i = 0; i < Singleton<IllustratedPromoteStarView>.Instance.m_addItems.Count; i++) 
		{
			if(Singleton<IllustratedPromoteStarView>.Instance.m_addItems[i].m_isUse)
			{
				gList.Add(Singleton<IllustratedPromoteStarView>.Instance.m_addItems[i].m_goods);
			}
		}

		List<PGoods> list = new List<PGoods> ();
		bool isTrue = false;
		foreach (KeyValuePair<int,PGoods> pa in m_goodsDic) 
		{
			SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(pa.Value.goodsId);
			if(itemVo.subtype!=(int)GoodsSubType.MonsterSoul&&itemVo.subtype!=(int)GoodsSubType.MonsterBook)
				continue;
			// list grows as items are accepted, so each check includes the experience of
			// everything chosen before it. A book that would pass the cap is skipped, but later
			// soul stones can still be taken because CheckExpState never blocks them.
			if(CheckExpState (pa.Value.goodsId,list,false)||gList.Contains(pa.Value))
			{
				isTrue=true;
			}
			else
			{
				list.Add (pa.Value);
			}
		}
		// An empty pick reports the cap if anything was rejected, and otherwise reports that
		// nothing is usable. SetFrameIcon is still called with the empty list.
		if(list.Count==0)
		{
			if(isTrue)
			{
			    MessageManager.Show("超过每日经验上限", MessageManager.ShowType.FAST);
			}
			else
			{
				 MessageManager.Show("没有可以使用的物品", MessageManager.ShowType.FAST);
			}
		}
		Singleton<IllustratedPromoteStarView>.Instance.SetFrameIcon(list, true);
	}

	/// <summary>
	/// 打开的View创建完成回调handler.
	/// </summary>
	protected override void HandleAfterOpenView()
	{
		base.HandleAfterOpenView();
		// Slot bookkeeping is cleared before InitPage so a reopened view starts with no slots, use
		// flags or click states from the previous opening.
		m_bagItems.Clear ();
		m_bagEmptyItems.Clear ();
		m_bagUseInfo.Clear ();
		m_itemClickState.Clear ();
		InitPage ();
		m_goodsInfo.Clear();
	}

	private void InitPage()
	{
		// Fixed at six pages of 24: 144 / 24 = 6 with no remainder, so every page gets 24 slots.
		// The remainder branch only matters if totalNum changes.
		uint totalNum = 24 * 6;
		ClearItems ();
		uint page = totalNum / 24;
		if ((totalNum % 24) != 0)
			page += 1;
		m_curMaxPage = page;
		for (uint i = 0; i < page; i++)
		{
			GameObject go = null;
			go = NGUITools.AddChild(m_pageGrid.gameObject, m_grid.gameObject);
			go.SetActive (true);
			go.name = i.ToString ();
			// Pages sit one cell width apart, e.g. page 3 at x = 3 * cellWidth. Each page is named
			// by its index so OnDragFinish can parse it back.
			go.transform.localPosition = new Vector3(i * m_pageGrid.cellWidth, 0, 0);
			objs.Add(go);
			ItemAsynCreater creater = go.AddComponent<ItemAsynCreater>();
			creater.itemTemplete = go.FindChild ("item");
			m_pageViewDic [i] = go;
			uint num = 24;
			if (page - 1 == i) 
			{
				num = totalNum - i * 24;
			}
			//创建item
			for (uint j = 0; j < num; j++)
			{
				uint id = i * 24 + j;
				// The tuple carries the page grid, the slot index within the page and the page
				// index for OnAddComplete.
				Tuple<UIGrid, uint,uint> tuple = new Tuple<UIGrid, uint,uint>(creater.grid,j,i);
				creater.Add<BagItemView>(OnAddComplete, tuple);
			}
		}
		// Starts centered on the first page.
		ChangePage (0);
	}


	private void ClearItems()
	{
		for (int i = 0; i < objs.Count; i++) 
		{
			GameObject.Destroy(objs[i]);
		}
		objs.Clear();
	}

	private void OnAddComplete(BagItemView itemView, object parm)
	{
		Tuple<UIGrid, uint, uint> tuple = (Tuple<UIGrid, uint,uint>)parm;
		// Position is 1-based across pages, e.g. page 2, slot 5 gives 5 + 2 * 24 + 1 = 54.
		uint posId = tuple.item2 + tuple.item3 * 24 + 1;
		itemView.gameObject.name = posId.ToString();
		itemView.pos = (int)posId;
		itemView.transform.parent = tuple.item1.transform;
		// Every new slot starts empty and unused.
		m_bagEmptyItems.Add (itemView);
		m_bagUseInfo [itemView] = false;
		itemView.SetInfo(null);
		tuple.item1.Reposition ();
		// Filling waits until the slot at the last position, 144, has reported.
		if (posId == 24 * 6)
		{
			SetItemsInfo ();
		}
	}

	/// <summary>
	/// Returns the first slot flagged as unused in m_bagUseInfo, or null when every slot is in use.
	/// </summary>
	public BagItemView SearchBagState()
	{
		BagItemView bagItem = null;
		foreach (KeyValuePair<BagItemView,bool> infoKvp in m_bagUseInfo) 
		{
			if(!infoKvp.Value)
			{
				bagItem=infoKvp.Key;
				break;
			}
		}
		return bagItem;
	}

	/// <summary>
	/// 对物品进行排序初始化
	/// </summary>
	private List<PGoods> GetSortGoods()
	{
		// Returns books first, then soul stones appended after them; goods of any other subtype
		// are left out.
		Dictionary<int,PGoods> m_goodsDic;
		m_goodsDic = GoodsMode.Instance.GetPGoodsByCategory(GoodsMode.BagCategory.All);
		List<PGoods> bookList = new List<PGoods> ();
		List<PGoods> soulList = new List<PGoods> ();//魂石
		List<PGoods> undefinedList=new List<PGoods>();//其他分类
		foreach (KeyValuePair<int,PGoods> pa in m_goodsDic) 
		{
			if(BaseDataMgr.instance.GetDataById<SysItemVo>(pa.Value.goodsId).subtype==(int)GoodsSubType.MonsterSoul)
			{
				soulList.Add(pa.Value);
			}
			else if(BaseDataMgr.instance.GetDataById<SysItemVo>(pa.Value.goodsId).subtype==(int)GoodsSubType.MonsterBook)
			{
				bookList.Add(pa.Value);
			}
		}
		//根据属性进行从大到小排列
		for (int i = 0; i < bookList.Count - 1; i++) 
		{
			// Each pass swaps whenever the earlier entry has the smaller key, which leaves the
			// list in descending order of type.
			for (int j = i + 1; j < bookList.Count; j++) 
			{
				SysMonsterBookBase baseVoI = BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(bookList[i].goodsId);
				SysMonsterBookBase baseVoJ = BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(bookList[j].goodsId);
				PGoods tempPg = new PGoods();
				if(baseVoI.type<baseVoJ.type)
				{
					tempPg=bookList[i];
					bookList[i]=bookList[j];
					bookList[j]=tempPg;
				}
			}
		}
		//根据品阶进行排序
		for (int i = 0; i < bookList.Count - 1; i++) 
		{
			// This quality pass runs last, so quality, highest first, decides the final order. The
			// swaps are not stable, so entries of equal quality need not keep their type order.
			for(int j=1+i;j<bookList.Count;j++)
			{
				SysMonsterBookBase baseVoI = BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(bookList[i].goodsId);
				SysMonsterBookBase baseVoJ = BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(bookList[j].goodsId);
				PGoods tempPg = new PGoods();
				if(baseVoI.quality<baseVoJ.quality)
				{
					tempPg=bookList[i];
					bookList[i]=bookList[j];
					bookList[j]=tempPg;
				}
			}
		}

		// Soul stones follow all books, in the order the bag dictionary yields them.
		for (int i = 0; i < soulList.Count; i++) 
		{
			bookList.Add(soulList[i]);
		}

		return bookList;
	}

	private void SetItemsInfo()
	{
		List<PGoods> clist = GetSortGoods ();
		// Runs once per slot (144 rounds), and each round takes the first unused slot. Showing a
		// goods flags its slot as used. A filtered-out or missing goods leaves the slot unused, so
		// the next round fills the same slot and shown goods stay contiguous.
		for (int i = 0; i < m_bagEmptyItems.Count; i++) 
		{
			PGoods pg=null;
			BagItemView bagItem=SearchBagState();//搜索没有使用过的
			if(clist.Count>i)
			{
				pg=clist[i];
				// Goods already placed in IllustratedPromoteStarView.m_addItems are not offered
				// again.
				for (int j = 0; j < Singleton<IllustratedPromoteStarView>.Instance.m_addItems.Count; j++) 
				{
					if(Singleton<IllustratedPromoteStarView>.Instance.m_addItems[j].m_goods==pg)
					{
						pg=null;
						break;
					}
				}
			} 
			if(pg!=null)
			{	
				SysMonsterBookBase bookBase=BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(pg.goodsId);
				// There are four cases over the two filters. With both set, a goods must match
				// both type and quality; ShowAll with All keeps everything; each single filter
				// checks only its own field. A goods with no SysMonsterBookBase entry is dropped
				// whenever any filter is set.
				if(m_curType != IllustratedToggleType.ShowAll && m_curQuanlity != BookQuanlity.All)
				{
					if(bookBase==null || m_curType !=(IllustratedToggleType)bookBase.type || m_curQuanlity !=  (BookQuanlity)bookBase.quality)
					{
					    pg=null;
					}
				}
				else if(m_curType == IllustratedToggleType.ShowAll && m_curQuanlity == BookQuanlity.All)
				{
				}
				else if(m_curType != IllustratedToggleType.ShowAll && m_curQuanlity == BookQuanlity.All)
				{
					if(bookBase==null || m_curType !=(IllustratedToggleType)bookBase.type)
					{
						pg=null;
					}
				}
				else if(m_curType == IllustratedToggleType.ShowAll && m_curQuanlity != BookQuanlity.All)
				{
					if(bookBase==null || m_curQuanlity !=  (BookQuanlity)bookBase.quality)
					{
						pg=null;
					}
				}
				bagItem.SetInfo(pg);
				if(pg!=null)
				{
					BagItemView itemView = bagItem;
					// Goods selected before the last filter change get their highlight back, and
					// can is false so no cap message is shown. Otherwise the slot's old click
					// state, left over from goods it showed earlier, is reset.
					if(m_goodsInfo.Contains(pg.id))
					{
						OnItemClic (itemView,false);
					}
					else
					{
						if(m_itemClickState.Count>0)
						{
							if(m_itemClickState.ContainsKey(itemView))
							{
								m_itemClickState[itemView]=false;
							}
						}
					}
					// The delegate captures this slot's view, so a click toggles whatever goods
					// the slot shows at that moment.
					itemView.onClick = delegate (GameObject x)
					    {
						    OnItemClic (itemView,true);
				        };
				    m_bagItems.Add (itemView);
					m_bagUseInfo [bagItem] = true;
				}
			}
		}
	}

	private void OnItemClic(BagItemView itemView,bool can)
	{
		// Empty slots ignore clicks.
		if (itemView == null||itemView.pGoods==null)
			return;
		// Only turning a highlight on is checked against the cap, with the currently highlighted
		// goods as the existing total. Turning a highlight off always goes through.
		if (!NGUITools.FindChild(itemView.gameObject, "highlight").activeSelf && CheckExpState (itemView.pGoods.goodsId,GetClickPgoodInfo(),can))//判断是否超过了经验
			return;
		NGUITools.FindChild(itemView.gameObject, "highlight").SetActive(!NGUITools.FindChild(itemView.gameObject, "highlight").activeSelf);
		if(!NGUITools.FindChild(itemView.gameObject, "highlight").activeSelf)
		{	
			if(m_goodsInfo.Contains(itemView.pGoods.id))
			    m_goodsInfo.Remove(itemView.pGoods.id);
		}
		// The stored click state is taken from the highlight child's active state after the
		// toggle.
		m_itemClickState [itemView] = NGUITools.FindChild(itemView.gameObject, "highlight").activeSelf;
	}

	private void CloseBagItemSelectState()
	{
		// Turns off the highlight and click state of every filled slot.
		foreach (BagItemView data in m_bagItems) 
		{
			NGUITools.FindChild(data.gameObject, "highlight").SetActive(false);
			m_itemClickState[data]=false;
		}
	}

	/// <summary>
	/// Rebuilds the slots after a filter change. Highlighted goods are unhighlighted and their ids
	/// kept in m_goodsInfo, then every slot is emptied and flagged unused. SetItemsInfo then
	/// refills the slots and re-highlights the remembered goods.
	/// </summary>
	private void UpdateItemsInfo()
	{
		for (int i = 0; i < m_bagItems.Count; i++)
		{
			if(NGUITools.FindChild(m_bagItems[i].gameObject, "highlight").activeSelf)
			{
				ulong id=m_bagItems[i].pGoods.id;
				NGUITools.FindChild(m_bagItems[i].gameObject, "highlight").SetActive(!NGUITools.FindChild(m_bagItems[i].gameObject, "highlight").activeSelf);
				if(!m_goodsInfo.Contains(id))
				{
					m_goodsInfo.Add(id);
				}
				//删除点击过的此处更新记录过的保存的点击状态
				if(m_itemClickState.ContainsKey(m_bagItems[i]))
				{
				   m_itemClickState[m_bagItems[i]]=false;
				}
			}
			m_bagItems[i].SetInfo(null);
		}
		for (int i = 0; i < m_bagEmptyItems.Count; i++ )
		{
			m_bagUseInfo[m_bagEmptyItems[i]]=false;
		}
		m_bagItems.Clear();
		SetItemsInfo ();
	}

	public void ChangePage(uint page)
	{
		// A request past the last page centers the last page and leaves m_page unchanged; e.g.
		// with 6 pages, page 9 centers page 5.
		if (m_curMaxPage - 1 < page) 
		{
			centerOnChild.CenterOn(m_pageViewDic[m_curMaxPage - 1].transform);
			return;
		}
		m_page = page;
		// Skips recentering when the page is already centered, as it is when called from
		// OnDragFinish.
		if (centerOnChild.centeredObject != m_pageViewDic[page].gameObject)
		{
			centerOnChild.CenterOn(m_pageViewDic[page].transform);
		}
	}

	private void OnDragFinish()
	{
		try
		{
			// Page objects are named by their index in InitPage, so the name parses back to the
			// page number; a failed parse is only logged.
			uint id=uint.Parse(centerOnChild.centeredObject.name);
			ChangePage (id);
		}
		catch(System.Exception e)
		{
			Debug.Log("ChangePage error:"+centerOnChild.centeredObject.name);
		}
	}
}
