/*
 * Drives a crafting panel that shows a scrollable list of products for one sub-skill, what a
 * chosen product costs in materials and vigour, and a quantity picker that ends in a craft
 * request. InitShow fills the header, vigour bar and experience bar, then builds the list. Turning
 * a row's toggle on calls back into UpdateClickItemInfo, which resets the quantity, refreshes the
 * result icon and material slots, and goes through OnChangeNumBtnClick to UpdateMakeItemCostInfo.
 * The current product m_curMadeItem and the quantity m_selectItemNum are shared by the picker, the
 * max-count calculation and OnFixedProduct. AssignMadeItem wraps one list row and
 * AssignMaterialItem one material slot, including the two optional extra materials the player can
 * tick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class SubSkillAssignMakeView: SimpleView
{
	/// <summary>
	/// Set by InitShow; its skill type picks which products are listed and is sent with the craft
	/// request.
	/// </summary>
	public SubSkillItem m_myJobSkillInfo;

	/// <summary>
	/// Required-material slots, filled from goods1..goods3 with per-unit amounts multiplied by the
	/// chosen quantity.
	/// </summary>
	private AssignMaterialItem[] m_materials = new AssignMaterialItem[3];
	/// <summary>
	/// Optional extra-material slots (exgoods1, exgoods2); only ticked ones with enough stock are
	/// sent with the request and cap the max count.
	/// </summary>
	private AssignMaterialItem[] m_canSelectMaterials = new AssignMaterialItem[2];

	private UILabel m_level;
	private UILabel m_name;
	private UILabel m_exp;
	private UILabel m_myPower;
	private UISlider m_expSlider;
	private UISlider m_powerSlider;

	private GameObject m_item1;
	private GameObject m_item2;
	private GameObject m_item3;
	private GameObject m_canSelectItem1;
	private GameObject m_canSelectItem2;
	private ItemContainer m_itemResult;

	private UILabel m_selectItemNumTxt;
	private UILabel m_costPower;

	/// <summary>
	/// Chosen craft quantity; 0 means nothing chosen yet, and selecting a product resets it to 1.
	/// </summary>
	private UInt32 m_selectItemNum;
	private Button m_addBtn;
	private Button m_reduceBtn;
	private Button m_addMaxBtn;

	private UIGrid m_grid;
	private GameObject m_prefab;
	/// <summary>
	/// Row pool reused across rebuilds; surplus rows are hidden, not destroyed.
	/// </summary>
	private List<AssignMadeItem> m_madeItems = new List<AssignMadeItem>();

	private AssignMadeItem m_curMadeItem;

	private UILabel m_attrData1;
	private UILabel m_attrData2;
	private UILabel m_attrData3;

	/// <summary>
	/// Flipped by the show_all button; while false only products in the model's m_myProductsList
	/// are listed.
	/// </summary>
	private bool m_isShowAllProducts = false;

	private UIScrollView m_scrollview;


	protected override void Init()
	{
		base.Init();
		m_itemResult = FindChild("left/cur_item").AddMissingComponent<ItemContainer>().initContainer();
		m_materials[0] = new AssignMaterialItem(FindChild("right/materials/items_1/1"));
		m_materials[1] = new AssignMaterialItem(FindChild("right/materials/items_1/2"));
		m_materials[2] = new AssignMaterialItem(FindChild("right/materials/items_1/3"));
		m_canSelectMaterials[0] = new AssignMaterialItem(FindChild("right/materials/items_2/1"));
		m_canSelectMaterials[1] = new AssignMaterialItem(FindChild("right/materials/items_2/2"));
		// The codes 1, 2 and 3 map to the add, reduce and add-max branches of OnChangeNumBtnClick.
		FindInChild<Button>("right/cost/btns/add").onClick = delegate(GameObject o) { OnChangeNumBtnClick(1); };
		FindInChild<Button>("right/cost/btns/reduce").onClick = delegate(GameObject o) { OnChangeNumBtnClick(2); };
		FindInChild<Button>("right/cost/btns/add_all").onClick = delegate(GameObject o) { OnChangeNumBtnClick(3); };

		m_grid = FindInChild<UIGrid>("left/scrollview/grid");
		// The template row stays hidden; list rows are clones made with AddChild.
		m_prefab = NGUITools.FindChild(m_grid.gameObject, "item");
		m_prefab.SetActive(false);
		

		m_level = FindInChild<UILabel>("left/title_left/level");
		m_name = FindInChild<UILabel>("left/title_left/name");
		m_expSlider = FindInChild<UISlider>("left/slider");
		m_costPower = FindInChild<UILabel>("right/cost/value1");
		m_selectItemNumTxt = FindInChild<UILabel>("right/cost/make_num_bg/make_num");
		m_exp = FindInChild<UILabel>("left/slider/value");


		FindInChild<Button>("left/show_all").onClick = OnShowAllClick;

		m_attrData1 = FindInChild<UILabel>("left/data/data1");
		m_attrData2 = FindInChild<UILabel>("left/data/data2");
		m_attrData3 = FindInChild<UILabel>("left/data/data3");


		FindInChild<Button>("right/making_btn").onClick = OnFixedProduct;
		m_powerSlider = FindInChild<UISlider>("right/cost/slider");
		m_myPower = FindInChild<UILabel>("right/cost/slider/value");

		m_scrollview = FindInChild<UIScrollView>("left/scrollview");
	}

	/// <summary>
	/// Only the RoleMode singleton raising code 1 refreshes vigour, and only once the view is
	/// built, so the labels exist.
	/// </summary>
	void updateDataHandler(System.Object sender, int code)
	{
		if(sender == Singleton<RoleMode>.Instance && code == 1 && isBuild)
		{
			UpdateMeVigour();
		}
	}

	protected override void OnRegiest()
	{
		base.OnRegiest();
		Singleton<RoleMode>.Instance.dataUpdated += updateDataHandler;
	}

	public void UpdateMeVigour()
	{
		// The float cast keeps the division fractional: vigour 30 of 120 gives 0.25 and the text
		// "30/120".
		m_powerSlider.value = (float)MeVo.instance.vigour / MeVo.instance.vigourFull;
		m_myPower.text = MeVo.instance.vigour + "/" + MeVo.instance.vigourFull;
	}

	/// <summary>
	/// Collects the goods ids of extra slots that are ticked, not empty, and whose bag count covers
	/// the amount shown on the slot icon; returns an empty list when none qualify.
	/// </summary>
	private List<UInt32> GetCanSelectItem()
	{
		List<UInt32> goodsIdList = new List<uint>();
		for (int i = 0; i < m_canSelectMaterials.Length; i++)
		{
			if (m_canSelectMaterials[i].GetSelectState() &&
				m_canSelectMaterials[i].m_goodsId != 0 &&
				Singleton<GoodsMode>.Instance.getGoodsCountInBag(m_canSelectMaterials[i].m_goodsId) >= m_canSelectMaterials[i].m_icon.itemCount())
			{
				goodsIdList.Add(m_canSelectMaterials[i].m_goodsId);
			}
		}

		return goodsIdList;
	}

	void OnFixedProduct(GameObject go)
	{
		List<UInt32> goodsIdList = GetCanSelectItem();

		// A zero quantity only shows an error prompt and sends nothing.
		if (m_selectItemNum == 0)
		{
			com.game.Public.Message.ErrorCodeManager.ShowError("请选择要制作的数量");
			return;
		}

		// The checks run only for a quantity of exactly 1: fixed materials, then ticked extras,
		// then vigour. The first nonzero result opens the acquisition guide (or the vigour view)
		// and stops the request; any other nonzero quantity is sent unchecked here.
		if (m_selectItemNum == 1)
		{
			uint wayId = Singleton<SubJobSkillModel>.Instance.CheckMaterialIsEnough(m_curMadeItem, m_selectItemNum);
			if (wayId != 0)
			{
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView(wayId);
				return;
			}

			wayId = Singleton<SubJobSkillModel>.Instance.CheckMaterialIsEnough(m_curMadeItem, m_canSelectMaterials, m_selectItemNum);
			if (wayId != 0)
			{
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView(wayId);
				return;
			}

			wayId = Singleton<SubJobSkillModel>.Instance.CheckPowerIsEnough(m_curMadeItem, m_myJobSkillInfo, m_selectItemNum);
			if (wayId != 0)
			{
				Singleton<GetVigorView>.Instance.OpenView();
				return;
			}
		}


		// The request carries the skill type, the product id, the qualifying extra-material ids
		// and the quantity.
		Singleton<SubJobSkillMakeControl>.Instance.FixedProduct((uint)m_myJobSkillInfo.m_skillType,
			m_curMadeItem.m_jobGoods.id, 
			goodsIdList, 
			m_selectItemNum);
	}

	/// <summary>
	/// Flips the filter, mirrors it on the tick marker, and rebuilds the list for the current
	/// skill.
	/// </summary>
	void OnShowAllClick(GameObject go)
	{
		m_isShowAllProducts = !m_isShowAllProducts;
		FindInChild<Button>("left/show_all").FindChild("yes").SetActive(m_isShowAllProducts);
		InitMadeItems(m_myJobSkillInfo.m_skillType);
	}

	public void InitShow(SubSkillItem item)
	{
		base.Show();

		m_selectItemNumTxt.text = 0.ToString();

		m_myJobSkillInfo = item;
		// The skill type minus one indexes the level info's name array, so skill type values are
		// expected to start at 1.
		m_name.text = m_myJobSkillInfo.GetLvlInfo().name[(uint)m_myJobSkillInfo.m_skillType - 1];
		m_level.text = m_myJobSkillInfo.m_jobSkill.level.ToString();

		UpdateMeVigour();

		UpdateExpInfo(item);

		// Passing true lets an empty owned-products list fall back to the full list.
		InitMadeItems(item.m_skillType, true);

		// Does nothing unless a product is already selected, since UpdateMakeItemCostInfo returns
		// while m_curMadeItem is null.
		UpdateMakeItemCostInfo(1);
	}

	/// <summary>
	/// maxLevel is the number of SysSubjobLvl rows for this sub type. The bar span is the gap to
	/// the next level's exp, and progress is exp above the current level's threshold. Example:
	/// level 2 at 100, level 3 at 250, current exp 160 gives "60/150" and 0.4.
	/// </summary>
	void UpdateExpInfo(SubSkillItem jobInfo)
	{
		uint curLevel = jobInfo.m_jobSkill.level;
		uint subType = (uint)jobInfo.m_subSkillType;
		uint maxLevel = (uint)BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().FindAll(g => g.type == subType).Count;

		uint curExp = jobInfo.m_jobSkill.exp;

		uint curMaxExp = 0;
		uint curMinExp = 0;

		// At level 1 the span is the next level's full exp value rather than a difference.
		if (jobInfo.m_jobSkill.level == 1)
		{
			SysSubjobLvl nextLevel = BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().Find(g => g.lvl == curLevel + 1 && g.type == subType);
			curMaxExp = nextLevel.exp;
			curMinExp = (uint)System.Math.Abs((int)(curExp - jobInfo.GetLvlInfo().exp));
		}
		else
		{
			// At the top level the bar is shown full with a max-level text and the method returns
			// before looking up a next level that has no row.
			if (jobInfo.m_jobSkill.level == maxLevel)
			{
				m_exp.text = "已达到最大等级";
				m_expSlider.value = 1;
				return;
			}
			SysSubjobLvl nextLevel = BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().Find(g => g.lvl == curLevel + 1 && g.type == subType);
			curMaxExp = nextLevel.exp - jobInfo.GetLvlInfo().exp;
			curMinExp = (uint)System.Math.Abs((int)(curExp - jobInfo.GetLvlInfo().exp));
		}

		m_expSlider.value = curMinExp / (float)curMaxExp;
		m_exp.text = curMinExp + "/" + curMaxExp;
	}

	/// <summary>
	/// The isShowAll argument only enables the empty-list fallback; the actual filter comes from
	/// m_isShowAllProducts.
	/// </summary>
	void InitMadeItems(SubSkilType type, bool isShowAll = false)
	{
		List<SysSubjobGoods> madeItemList = null;

		if (m_isShowAllProducts)
		{
			madeItemList = BaseDataMgr.instance.GetDataListByType<SysSubjobGoods>()
			 .FindAll(g => g.type == (uint)type);
		}
		else
		{
			madeItemList = BaseDataMgr.instance.GetDataListByType<SysSubjobGoods>()
			   .FindAll(g => g.type == (uint)type && Singleton<SubJobSkillMakeModel>.Instance.m_myProductsList.Contains(g.id));
		}

		// OnShowAllClick flips the flag and calls back here with isShowAll false, so the fallback
		// runs at most once per call.
		if (madeItemList.Count == 0 && isShowAll)
		{
			OnShowAllClick(null);
			return;
		}

		// Rows are matched to products by index; existing pool rows are reused and new clones are
		// added only when the list is longer.
		for (int i = 0; i < madeItemList.Count; i++)
		{
			AssignMadeItem madeItem = null;

			if (m_madeItems.Count > i)
			{
				madeItem = m_madeItems[i];
			}
			else
			{
				GameObject obj = NGUITools.AddChild(m_grid.gameObject, m_prefab);
				madeItem = new AssignMadeItem(obj);
				m_madeItems.Add(madeItem);
			}

			madeItem.m_thisObj.SetActive(true);

			if (m_isShowAllProducts)
			{
				// In show-all mode a product the player does not own is shown locked (canUse
				// false).
				madeItem.SetData(madeItemList[i], Singleton<SubJobSkillMakeModel>.Instance.m_myProductsList.Contains(madeItemList[i].id));
			}
			else
			{
				madeItem.SetData(madeItemList[i], true);
			}


			// Turning the first row on fires its OnStateChange, which selects that product in this
			// view; all other rows are turned off.
			if (i == 0)
			{
				madeItem.m_tog.value = true;
			}
			else
				madeItem.m_tog.value = false;

		}

		// Hides the surplus from the end: 5 pooled rows and 3 products hide indexes 4 and 3.
		if (m_madeItems.Count > madeItemList.Count)
		{
			for (int i = 0; i < m_madeItems.Count - madeItemList.Count; i++)
			{
				m_madeItems[m_madeItems.Count - i - 1].m_thisObj.SetActive(false);
			}
		}

		// Lays the active rows out again and scrolls the list back to its start.
		m_grid.Reposition();
		m_grid.repositionNow = true;
		m_scrollview.ResetPosition();
	}

	/// <summary>
	/// Makes this row's product current and resets the quantity to 1. For type 4 products the
	/// result icon id depends on job: unchanged for job 1, plus 100000 for job 2, plus 200000 for
	/// job 3; other job values leave the icon as it was.
	/// </summary>
	public void UpdateClickItemInfo(AssignMadeItem item)
	{
		m_curMadeItem = item;

		m_selectItemNum = 1;

		if (item.m_jobGoods.type == 4)
		{
			if (MeVo.instance.job == 1)
			{
				m_itemResult.setGoods(item.m_jobGoods.item_show, 0);
			}
			else if (MeVo.instance.job == 2)
			{
				m_itemResult.setGoods(item.m_jobGoods.item_show + 100000, 0);
			}
			else if (MeVo.instance.job == 3)
			{
				m_itemResult.setGoods(item.m_jobGoods.item_show + 200000, 0);
			}
		}
		else
		{
			m_itemResult.setGoods(item.m_jobGoods.item_show, 0);
		}
		m_itemResult.updateGoodsSprite();

		UpdateNeedMaterials(1);
		// With quantity 1, this silently tests whether 2 can be made and raises the quantity to 2
		// if so; either way it refreshes the cost display.
		OnChangeNumBtnClick(1, false);
	}

	/// <summary>
	/// A zero count is treated as 1. Amounts are per-unit times count: 3 per unit at quantity 4
	/// shows 12. Setting data on the extra slots also clears their tick.
	/// </summary>
	private void UpdateNeedMaterials(UInt32 count)
	{
		if (count <= 0)
			count = 1;

		m_materials[0].SetData(m_curMadeItem.m_jobGoods.goods1, m_curMadeItem.m_jobGoods.goodsnum1 * count);
		m_materials[1].SetData(m_curMadeItem.m_jobGoods.goods2, m_curMadeItem.m_jobGoods.goodsnum2 * count);
		m_materials[2].SetData(m_curMadeItem.m_jobGoods.goods3, m_curMadeItem.m_jobGoods.goodsnum3 * count);

		m_canSelectMaterials[0].SetData(m_curMadeItem.m_jobGoods.exgoods1, m_curMadeItem.m_jobGoods.exgoodsnum1 * count);
		m_canSelectMaterials[1].SetData(m_curMadeItem.m_jobGoods.exgoods2, m_curMadeItem.m_jobGoods.exgoodsnum2 * count);
	}

	/// <summary>
	/// Add raises the quantity only if one more is affordable or it is currently 0, so the step
	/// from 0 to 1 is not checked. Reduce stops at 0. Max sets the computed maximum, which can be
	/// 0.
	/// </summary>
	void OnChangeNumBtnClick(UInt32 type, bool showError = true)
	{
		if (m_curMadeItem == null)
			return;
		if (type == 1)
		{
			if (CheckMaterialIsEnough(m_curMadeItem, m_selectItemNum + 1, showError) || m_selectItemNum == 0)
				m_selectItemNum++;
		}
		else if (type == 2)//减少
		{
			if (m_selectItemNum <= 0)
				return;
			m_selectItemNum--;
		}
		else if (type == 3)
		{
			m_selectItemNum = CheckCanMakeMaxCount(m_curMadeItem);
		}

		UpdateMakeItemCostInfo(m_selectItemNum);
	}

	/// <summary>
	/// 检测制作消耗
	/// </summary>
	public bool CheckMaterialIsEnough(AssignMadeItem item,UInt32 count, bool showError = true)
	{
		uint wayId = Singleton<SubJobSkillModel>.Instance.CheckMaterialIsEnough(m_curMadeItem, count);
		if (wayId != 0)
		{
			if (showError)
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView(wayId);
			return false;
		}

		wayId = Singleton<SubJobSkillModel>.Instance.CheckMaterialIsEnough(m_curMadeItem,m_canSelectMaterials, count);
		if (wayId != 0)
		{
			if (showError)
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView(wayId);
			return false;
		}

		wayId = Singleton<SubJobSkillModel>.Instance.CheckPowerIsEnough(m_curMadeItem, m_myJobSkillInfo, count);
		if (wayId != 0)
		{
			if (showError)
				Singleton<GetVigorView>.Instance.OpenView();
			return false;
		}

		return true;

	}

	/// <summary>
	/// 计算最多可制作数量
	/// </summary>
	public UInt32 CheckCanMakeMaxCount(AssignMadeItem item)
	{
		UInt32 materialCountByBag = 0;
		materialCountByBag = item.m_jobGoods.goodsnum1 == 0 ? UInt32.MaxValue :
			Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.goods1) / item.m_jobGoods.goodsnum1;
		materialCountByBag = item.m_jobGoods.goodsnum2 != 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.goods2) / item.m_jobGoods.goodsnum2 < materialCountByBag ?
			Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.goods2) / item.m_jobGoods.goodsnum2 : materialCountByBag;
		materialCountByBag = item.m_jobGoods.goodsnum3 != 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.goods3) / item.m_jobGoods.goodsnum3 < materialCountByBag ?
			Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.goods3) / item.m_jobGoods.goodsnum3 : materialCountByBag;

		if (m_canSelectMaterials[0].GetSelectState())
		{
			materialCountByBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.exgoods1) / item.m_jobGoods.exgoodsnum1 < materialCountByBag ?
			Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.exgoods1) / item.m_jobGoods.exgoodsnum1 : materialCountByBag;
		}
		if (m_canSelectMaterials[1].GetSelectState())
		{
			materialCountByBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.exgoods2) / item.m_jobGoods.exgoodsnum2 < materialCountByBag ?
			Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.exgoods2) / item.m_jobGoods.exgoodsnum2 : materialCountByBag;
		}

		// A zero vigour cost leaves vigour uncapped via UInt32.MaxValue.
		UInt32 powerCount = m_curMadeItem.m_jobGoods.vp == 0 ? UInt32.MaxValue : MeVo.instance.vigour / m_curMadeItem.m_jobGoods.vp;
		materialCountByBag = powerCount > materialCountByBag ? materialCountByBag : powerCount;
		return materialCountByBag;
	}

	/// <summary>
	/// The label shows curCount. At quantity 0 the result icon shows 1 and material amounts are not
	/// rescaled. The vigour cost uses at least one unit, so vp 10 at quantity 0 shows 10.
	/// </summary>
	private void UpdateMakeItemCostInfo(UInt32 curCount)
	{
		if (m_curMadeItem == null)
			return;
		m_selectItemNumTxt.text = curCount.ToString();
		if (m_selectItemNum == 0)
		{
			m_itemResult.setItemCount(1);
		}
		else
		{
			m_itemResult.setItemCount(m_selectItemNum, true);
			UpdateNeedMaterials(m_selectItemNum);
		}

		uint count = curCount == 0 ? 1 : curCount;
		m_costPower.text = (m_curMadeItem.m_jobGoods.vp * count).ToString();
		
	}
}


/// <summary>
/// One product row. Its toggle turning on calls handlList, which the constructor binds to
/// UpdateClickItemInfo on the m_assignView of the SubJobMakeView singleton; ChangeClickHandlist can
/// replace it.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class AssignMadeItem
{
	public delegate void ClickHandler(AssignMadeItem equipInfo);
	public GameObject m_thisObj;
	public GameObject m_activeObj;

	private UILabel m_name;
	private UILabel m_name1;
	private UILabel m_name2;
	private UILabel m_timesNeed;
	private UILabel m_levelNeed;
	private UILabel m_nutriNum;

	public ItemContainer m_icon;
	public ClickHandler handlList;

	public SysSubjobGoods m_jobGoods;
	public UIToggle m_tog;


	public AssignMadeItem(GameObject obj)
	{
		m_thisObj = obj;
		m_name = NGUITools.FindInChild<UILabel>(m_thisObj, "background/name");
		m_name1 = NGUITools.FindInChild<UILabel>(m_thisObj, "lightground/name");
		m_name2 = NGUITools.FindInChild<UILabel>(m_thisObj, "active/name");
		m_timesNeed = NGUITools.FindInChild<UILabel>(m_thisObj, "active/times_tip");
		m_activeObj = NGUITools.FindChild(m_thisObj, "active");
		handlList = new ClickHandler(Singleton<SubJobMakeView>.Instance.m_assignView.UpdateClickItemInfo);

		m_nutriNum = NGUITools.FindInChild<UILabel>(m_thisObj, "value");
		m_icon = NGUITools.FindChild(m_thisObj, "icon").AddMissingComponent<ItemContainer>().initContainer();

		m_tog = m_thisObj.GetComponent<UIToggle>();
		m_tog.onStateChange = OnStateChange;
	}

	public void OnStateChange(bool state)
	{
		// Only the switch to on notifies; turning off is ignored.
		if (state)
		{
			handlList(this);
		}
	}

	public void ChangeClickHandlist(ClickHandler new_handlList)
	{
		handlList = new_handlList;
	}

	/// <summary>
	/// The name goes into three labels for the background, light and active states. Usable products
	/// show the value line, hidden for types 3 and 4; locked ones show the active overlay with a
	/// level requirement for types 3 and 4 and a count requirement otherwise. The type 4 job
	/// offsets match UpdateClickItemInfo.
	/// </summary>
	public void SetData(SysSubjobGoods jobGoods, bool canUse = true)
	{
		m_jobGoods = jobGoods;

		if (jobGoods.type == 4)
		{
			if (MeVo.instance.job == 1)
			{
				m_icon.setGoods(jobGoods.item_show, 0);
			}
			else if (MeVo.instance.job == 2)
			{
				m_icon.setGoods(m_jobGoods.item_show + 100000, 0);
			}
			else if (MeVo.instance.job == 3)
			{
				m_icon.setGoods(m_jobGoods.item_show + 200000, 0);
			}
		}
		else
		{
			m_icon.setGoods(jobGoods.item_show, 0);
		}
		m_icon.updateGoodsSprite();


		m_nutriNum.gameObject.SetActive(canUse);
		m_activeObj.SetActive(!canUse);
		m_name2.text = m_name1.text = m_name.text = jobGoods.name;
		

		if (canUse)
		{
			if (jobGoods.type == 3 || jobGoods.type == 4)
			{
				m_nutriNum.gameObject.SetActive(false);
			}
			else
				m_nutriNum.text = "营养值：" + jobGoods.value;
		}
		else
		{
			if (jobGoods.type == 3 || jobGoods.type == 4)
			{
				m_timesNeed.text = "等级要求：" + jobGoods.sub_lvl.ToString();
			}
			else
				m_timesNeed.text = "次数要求：" + jobGoods.time;
		}
	}
}

/// <summary>
/// One material slot. Its add button opens the acquisition guide for its goods id, an optional
/// frame button ticks a "yes" marker, and an optional data grid lists chance bonuses by quality
/// colour.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class AssignMaterialItem
{

	public delegate void ClickHandler();

	public GameObject m_thisObj;
	public ItemContainer m_icon;
	private Button m_addBtn;
	private Button m_selcetBtn;
	private GameObject m_selectObj;

	public ClickHandler handlList;

	public UInt32 m_goodsId;
	public UInt32 m_count;

	private UIGrid m_probGrid;
	private GameObject m_proPrefab;
	private List<GameObject> m_dropProbs = new List<GameObject>();

	public AssignMaterialItem(GameObject obj)
	{
		m_thisObj = obj;
		m_icon = m_thisObj.AddMissingComponent<ItemContainer>().initContainer();
		m_addBtn = NGUITools.FindInChild<Button>(m_thisObj, "add");
		m_selcetBtn = NGUITools.FindInChild<Button>(m_thisObj, "frame_bg");

		m_selectObj = NGUITools.FindChild(m_thisObj, "yes");

		// Slots without a "yes" child skip hiding it.
		if (m_selectObj)
			m_selectObj.SetActive(false);

		m_addBtn.onClick = delegate(GameObject o)
		{
			Singleton<GoodsGuideToGetView>.Instance.OpenTheView(m_goodsId);
		};

		m_probGrid = NGUITools.FindInChild<UIGrid>(m_thisObj, "data");
		m_proPrefab = NGUITools.FindChild(m_thisObj, "data/0");

		if (m_proPrefab)
		{
			m_proPrefab.SetActive(false);
		}

		if (m_selcetBtn != null)
			m_selcetBtn.onClick = OnSelectBtnClick;
	}

	public void HideProb()
	{
		m_probGrid.SetActive(false);
	}

	/// <summary>
	/// Each entry is read with [0] as a goods id and [2] as a value; entries whose value is 0 are
	/// skipped. Equipment and items look up their colour in different tables, and a later entry of
	/// the same colour overwrites an earlier one.
	/// </summary>
	public void ShowProb(UInt32[][] curPro)
	{
		m_probGrid.SetActive(true);
		Dictionary<uint, uint> colorInfo = new Dictionary<uint, uint>();
		for (int i = 0; i < curPro.Length; i++)
		{
			if (curPro[i][2] != 0)
			{
				if (GoodsConst.IsEquip(curPro[i][0]))
				{
					colorInfo[(uint)BaseDataMgr.instance.GetDataById<SysEquipVo>(curPro[i][0]).color] = curPro[i][2];
				}
				else
				{
					colorInfo[(uint)BaseDataMgr.instance.GetDataById<SysItemVo>(curPro[i][0]).color] = curPro[i][2];
				}
				
			}
		}

		// Asks for one row per distinct colour.
		List<GameObject> objList = VoUtils.GetGameObjList(m_probGrid, m_proPrefab, colorInfo.Count);
		int index = 0;

		foreach (KeyValuePair<uint, uint> kli in colorInfo)
		{
			// The value is shown scaled by 0.01, so 1500 displays as "15%", in the colour's
			// quality format.
			NGUITools.FindInChild<UILabel>(objList[index], "0").text = string.Format(GoodsConst.GetQualityColorFormat((int)kli.Key), GoodsConst.GetColorName2((int)kli.Key) + "+" + (kli.Value*0.01f).ToString() + "%");
			index++;
		}
		m_probGrid.Reposition();
	}

	/// <summary>
	/// An empty slot (id 0) ignores clicks; otherwise the marker is flipped and the optional
	/// handler is called.
	/// </summary>
	void OnSelectBtnClick(GameObject go)
	{
		if (m_goodsId == 0)
			return;
		ChangeSelectState(!m_selectObj.activeSelf);
		if (handlList != null)
		{
			handlList();
		}
	}

	public void SetData(UInt32 goodsId, UInt32 count)
	{
		m_goodsId = goodsId;
		// The add button appears only when the needed count exceeds the bag count: 12 needed with
		// 10 held shows it.
		m_addBtn.SetActive(count > Singleton<GoodsMode>.Instance.getGoodsCountInBag(m_goodsId));
		m_icon.setGoods(goodsId, 0);
		m_icon.setItemCount(count, true, false, true, 2);
		m_icon.updateGoodsSprite();
		// New data always clears the tick on slots that have a marker.
		if (m_selectObj)
			ChangeSelectState(false);
	}

	public bool GetSelectState()
	{
		return m_selectObj.activeSelf;
	}

	public void AddClickEvent(ClickHandler handlList_1)
	{
		handlList = handlList_1;
	}

	public void ChangeSelectState(bool state)
	{
		m_selectObj.SetActive(state);
	}
}
