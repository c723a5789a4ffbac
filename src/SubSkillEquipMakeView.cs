/*
 * Runs a crafting panel for one sub-skill: Init finds the widgets and wires the buttons, and
 * InitShow fills the skill header, vigour bar, category list and recipe list. Picking a recipe
 * through UpdateClickItemInfo sets m_curMadeItem. The quantity buttons, material slots,
 * drop-chance rows and the make button all read that field, and most of them return early while it
 * is null. m_selectItemNum is the shared quantity: the add, reduce and max buttons change it, and
 * OnMakingClick sends it with the recipe id. Once OnRegiest has run, vigour updates from RoleMode
 * refresh the vigour bar.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.Public.Message;
using Com.Game;
using com.game.data;
using com.game.vo;
using System;
using com.game.manager;
using com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class SubSkillEquipMakeView : SimpleView
{
    #region 变量定义

    /// <summary>
    /// Recipe currently shown on the right side, set only by UpdateClickItemInfo; quantity, cost
    /// and drop updates do nothing while it is null.
    /// </summary>
    private AssignMadeItem m_curMadeItem;

    /// <summary>
    /// Fixed material slots filled in UpdateNeedMaterials from goods1, goods2 and goods3; slots 2
    /// and 3 are hidden when the recipe has no such goods.
    /// </summary>
    private AssignMaterialItem[] m_materials = new AssignMaterialItem[3];

    /// <summary>
    /// Optional material slots for exgoods1 and exgoods2; whether each is selected affects the max
    /// count, the drop-chance boosts and the ids sent when making.
    /// </summary>
    private AssignMaterialItem[] m_canSelectMaterials = new AssignMaterialItem[2];
    /// <summary>
    /// 用于展示结果
    /// </summary>
    private uint m_selectItemNum = 0;
    private UILabel m_selectItemNumTxt;

    private UILabel m_costPower;
    private UILabel m_myPower;
    private ItemContainer m_itemResult;

    private UIGrid m_grid;
    private GameObject m_prefab;

    private UISlider m_expSlider;
    private UISlider m_powerSlider;

    public SubSkillItem m_myJobSkillInfo;
    private UILabel m_level, m_name, m_exp;

    /// <summary>
    /// Pool of recipe list entries reused by each InitMadeItems call; entries beyond the current
    /// recipe count are hidden, not destroyed.
    /// </summary>
    private List<AssignMadeItem> m_madeItems = new List<AssignMadeItem>();


    /// <summary>
    /// Category index 0–3, matching the names given to the category toggles in InitGradeSelList.
    /// </summary>
    private uint m_curGrade = 0;

    private UIGrid m_grid_Grade;
    private GameObject m_prefab_grade;
    
    private GameObject m_gradeSelectObj;

    private UILabel m_gradeTip;

    private bool m_isShowAll;
    private GameObject m_yesObj;
    private Button m_showAll;

    /// <summary>
    /// 掉落固定部分
    /// </summary>
    private UIScrollView m_scrollview;
    private UIGrid m_probGrid;
    private GameObject m_probPrefab;
    /// <summary>
    /// Pool of drop-chance rows; row i always shows entry i of the base drop list.
    /// </summary>
    private List<GameObject> m_dropProbs = new List<GameObject>();
    private GameObject m_canSelectObj;

    #endregion
    protected override void Init()
    {
        base.Init();
        m_showAll = this.FindInChild<Button>("left/show_all");
        m_showAll.onClick = OnShowAllClick;

        m_costPower = this.FindInChild<UILabel>("right/cost/value1");
        m_selectItemNumTxt = this.FindInChild<UILabel>("right/cost/make_num_bg/make_num");
        m_materials[0] = new AssignMaterialItem(FindChild("right/materials/items_1/1"));
        m_materials[1] = new AssignMaterialItem(FindChild("right/materials/items_1/2"));
        m_materials[2] = new AssignMaterialItem(FindChild("right/materials/items_1/3"));

        m_canSelectMaterials[0] = new AssignMaterialItem(FindChild("right/materials/items_2/1"));
        // Selecting or clearing an optional material changes the boosted chances, so the drop rows
        // are rebuilt.
        m_canSelectMaterials[0].AddClickEvent(UpdateDropProb);
        m_canSelectMaterials[1] = new AssignMaterialItem(FindChild("right/materials/items_2/2"));
        m_canSelectObj = FindChild("right/materials/items_2");
        m_canSelectMaterials[1].AddClickEvent(UpdateDropProb);
        

        // The add, reduce and max buttons map to types 1, 2 and 3 of OnChangeNumBtnClick.
        this.FindInChild<Button>("right/cost/btns/add").onClick = (GameObject o) =>
        {
            OnChangeNumBtnClick(1, true);
        };
        this.FindInChild<Button>("right/cost/btns/reduce").onClick = (GameObject o) =>
        {
            OnChangeNumBtnClick(2, true);
        };
        this.FindInChild<Button>("right/cost/btns/add_all").onClick = (GameObject o) =>
        {
            OnChangeNumBtnClick(3, true);
        };

        m_grid = this.FindInChild<UIGrid>("left/scrollview/grid");
        m_prefab = NGUITools.FindChild(m_grid.gameObject, "item");
        // The template stays hidden; list entries are clones made with NGUITools.AddChild.
        m_prefab.SetActive(false);

        m_expSlider = this.FindInChild<UISlider>("left/slider");
        m_level = this.FindInChild<UILabel>("left/title_left/level");
        m_name = this.FindInChild<UILabel>("left/title_left/name");
        m_expSlider = this.FindInChild<UISlider>("left/slider");
        m_exp = this.FindInChild<UILabel>("left/slider/value");

        m_itemResult = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/cur_item")).initContainer();

        m_grid_Grade = this.FindInChild<UIGrid>("left/scrollview_1/grid");
        // The first child of the category grid is the template, so a child count of 1 later tells
        // InitGradeSelList that no toggles have been cloned yet.
        m_prefab_grade = m_grid_Grade.transform.GetChild(0).gameObject;
        m_prefab_grade.SetActive(false);

        this.FindInChild<Button>("left/select_grade").onClick = OnSelectGradeClick;
        m_gradeSelectObj = FindChild("left/scrollview_1");
        m_gradeSelectObj.SetActive(false);
        m_gradeTip = this.FindInChild<UILabel>("left/select_grade/grade");

        m_powerSlider = this.FindInChild<UISlider>("right/cost/slider");
        m_myPower = this.FindInChild<UILabel>("right/cost/slider/value");

        this.FindInChild<Button>("right/making_btn").onClick = OnMakingClick;


        m_scrollview = this.FindInChild<UIScrollView>("left/scrollview");
        m_probGrid = this.FindInChild<UIGrid>("left/data");
        m_probPrefab = m_probGrid.transform.GetChild(0).gameObject;
        m_probPrefab.SetActive(false);
    }

    private List<uint> GetCanSelectItem()
    {
        List<uint> result = new List<uint>();
        // Collects the optional materials to send with a make request: selected, with a non-zero
        // id, and with at least as many in the bag as the count shown on the slot's icon.
        for(int i = 0; i < m_canSelectMaterials.Length; i++)
        {
            if (m_canSelectMaterials[i].GetSelectState() && m_canSelectMaterials[i].m_goodsId != 0 
                && Singleton<GoodsMode>.Instance.getGoodsCountInBag(m_canSelectMaterials[i].m_goodsId) >= m_canSelectMaterials[i].m_icon.itemCount())
                result.Add(m_canSelectMaterials[i].m_goodsId);
        }
        return result;
    }
    private void OnMakingClick(GameObject go)
    {
        //检查材料
        //检查体力
        if (m_selectItemNum == 0)
        {
            ErrorCodeManager.ShowError("请选择要制作的数量");
            return;
        }
        // The full material and vigour checks run here only for a quantity of 1, in order: fixed
        // materials, optional materials, then vigour. Each failure opens the matching guide view
        // and stops the request.
        if (m_selectItemNum == 1)
        {
            uint check = Singleton<SubJobSkillModel>.Instance.CheckMaterialIsEnough(m_curMadeItem, m_selectItemNum);
            if (check != 0)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(check);
                return;
            }

            check = Singleton<SubJobSkillModel>.Instance.CheckMaterialIsEnough(m_curMadeItem, m_canSelectMaterials, m_selectItemNum);
            if (check != 0)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(check);
                return;
            }

            check = Singleton<SubJobSkillModel>.Instance.CheckPowerIsEnough(m_curMadeItem, m_myJobSkillInfo, m_selectItemNum);
            if (check != 0)
            {
                Singleton<GetVigorView>.Instance.OpenView();
                return;
            }
        }

        List<uint> selectExchangeData = GetCanSelectItem();
        // Sends 3 as the first argument, then the recipe id, the selected optional material ids
        // and the chosen quantity.
        Singleton<SubJobSkillMakeControl>.Instance.FixedProduct(3, m_curMadeItem.m_jobGoods.id, selectExchangeData, m_selectItemNum);
    }

    private void OnSelectGradeClick(GameObject go)
    {
        bool state = !m_gradeSelectObj.activeSelf;
        m_gradeSelectObj.SetActive(state);
    }

    /// <summary>
    /// 初始化等级选择按钮
    /// </summary>
    private void InitGradeSelList()
    {
        // Builds the four category toggles only once. Their names "0" to "3" are parsed back as
        // the grade in OnGrageChange, and their labels match the ones InitMadeItems puts on the
        // category button.
        if (m_grid_Grade.transform.childCount == 1)
        {
            for (int i = 0; i < 4; i++)
            {
                GameObject child = NGUITools.AddChild(m_grid_Grade.gameObject, m_prefab_grade);
                child.GetComponent<UIToggle>().onStateChange = OnGrageChange;
                child.name = i.ToString();
                child.SetActive(true);
                if (i == 0)
                {
                    child.GetComponentInChildren<UILabel>().text = "全部";
                }
                else if (i == 1)
                {
                    child.GetComponentInChildren<UILabel>().text = "钥匙";
                }
                else if (i == 2)
                {
                    child.GetComponentInChildren<UILabel>().text = "圣物";
                }
                else if (i == 3)
                {
                    child.GetComponentInChildren<UILabel>().text = "宝珠";
                }
            }
        }
    }

    private void updateDataHandler(object sender, int code)
    {
        // Only code 0x01 from RoleMode reacts, and only after the view is built, so no widgets are
        // touched before they exist.
        if (sender == Singleton<RoleMode>.Instance)
        {
            if (code == 0x01 && isBuild == true)//体力
            {
                UpdateMeVigour();
            }
        }
    }

    protected override void OnRegiest()
    {
        base.OnRegiest();
        Singleton<RoleMode>.Instance.dataUpdated += updateDataHandler;
    }

    public void UpdateMeVigour()
    {
        // Fill ratio is current over full vigour; for example 30 of 120 gives 0.25 and the text
        // "30/120".
        m_powerSlider.value = MeVo.instance.vigour / (float)MeVo.instance.vigourFull;
        m_myPower.text = MeVo.instance.vigour + "/" + MeVo.instance.vigourFull;
    }

    void OnGrageChange(bool state)
    {
        // Only the toggle being turned on reloads. UIToggle.current is the toggle that fired, and
        // its name is the category index.
        if (state)
        {
            InitMadeItems(uint.Parse(UIToggle.current.name));
            m_gradeSelectObj.SetActive(false);
        }
            
    }

    public void InitShow(SubSkillItem item)
    {
        Show();
        m_myJobSkillInfo = item;
        // Skill type is 1-based here; type 1 reads name[0] of the level row.
        m_name.text = m_myJobSkillInfo.GetLvlInfo().name[(uint)m_myJobSkillInfo.m_skillType - 1];
        m_level.text = m_myJobSkillInfo.m_jobSkill.level.ToString() + "级";
        UpdateExpInfo(item);
        InitGradeSelList();

        UpdateMeVigour();

        // Reloading the list selects the first recipe, which resets the quantity; it is then
        // forced back to 1 and the cost is redrawn.
        InitMadeItems(m_curGrade);

        m_selectItemNum = 1;
        UpdateMakeItemCostInfo(1);
    }

    private void UpdateExpInfo(SubSkillItem jobInfo)
    {
        uint level = jobInfo.m_jobSkill.level;
        uint type = (uint)jobInfo.m_subSkillType;
        // The number of level rows for this sub-skill type is taken as the maximum level.
        uint maxLevel = (uint)BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().FindAll(
            g => g.type == type
            ).Count;
        uint nowExp = jobInfo.m_jobSkill.exp;
        uint maxExp = 0;
        uint count = 0;
        // At level 1 the bar's maximum is the next level's full exp. At higher levels it is the
        // gap between the next level's exp and the current level's. Example: current row 100, next
        // row 250, player exp 160 gives 60/150 and a slider of 0.4.
        if (jobInfo.m_jobSkill.level == 1)
        {
            SysSubjobLvl data = BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().Find(
           g => g.lvl == level + 1 && g.type == type
           );
            maxExp = data.exp;
            count = (uint)(Math.Abs((int)(nowExp - jobInfo.GetLvlInfo().exp)));
        }
        else
        {
            // At the last level there is no next row to look up, so the bar is shown full and the
            // method returns.
            if (jobInfo.m_jobSkill.level == maxLevel)
            {
                m_exp.text = "已达到最大等级";
                m_expSlider.value = 1;
                return;
            }
            else
            {
                SysSubjobLvl data = BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().Find(
                g => g.lvl == level + 1 && g.type == type
                );
                maxExp = data.exp - jobInfo.GetLvlInfo().exp;
                count = (uint)(Math.Abs((int)(nowExp - jobInfo.GetLvlInfo().exp)));
            }
        }
        m_expSlider.value = (float)count / maxExp;
        m_exp.text = count + "/" + maxExp;
    }

    private void OnChangeNumBtnClick(uint type, bool showError = true)
    {
        if (m_curMadeItem == null)
            return;
        // Add raises the quantity only if materials and vigour cover one more. If they don't and
        // the quantity is 0, it still becomes 1, so a selected recipe never shows 0 after an add.
        // Passing showError false skips the guide popups.
        if (type == 1)
        {
            if (CheckMaterialIsEnough(m_curMadeItem, m_selectItemNum + 1, showError))
            {
                m_selectItemNum += 1;
            }
            else
            {
                if (m_selectItemNum == 0)
                {
                    m_selectItemNum += 1;
                }
            }
        }
        else if (type == 2)
        {
            // Reduce stops at 0 so the unsigned value cannot wrap.
            if (m_selectItemNum < 1)
            {
                return;
            }
            m_selectItemNum -= 1;
        }
        else if (type == 3)
        {
            // Max jumps straight to the largest affordable count, which can be 0.
            m_selectItemNum = CheckCanMakeMaxCount(m_curMadeItem);
        }

        UpdateMakeItemCostInfo(m_selectItemNum);
    }

    private void OnShowAllClick(GameObject go)
    {
        // Flips the show-all flag and its tick mark, then reloads the current category with the
        // new filter.
        m_isShowAll = !m_isShowAll;
        NGUITools.FindChild(m_showAll.gameObject, "yes").SetActive(m_isShowAll);
        InitMadeItems(m_curGrade);
    }

    public uint CheckCanMakeMaxCount(AssignMadeItem item)
    {
        // Takes the smallest of bag count divided by the per-unit need over goods1, goods2 (when
        // set), each selected optional material, and vigour divided by the vigour cost. Integer
        // division rounds down. Example: 10 of goods1 needing 3 gives 3, 7 of goods2 needing 2
        // gives 3, and vigour 50 at cost 20 gives 2, so the result is 2.
        uint count = 0;
        //判断材料1
        count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.goods1) / item.m_jobGoods.goodsnum1;
        if (item.m_jobGoods.goods2 != 0)
            count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.goods2) / item.m_jobGoods.goodsnum2 < count ? Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.goods2) / item.m_jobGoods.goodsnum2 : count;

        if (m_canSelectMaterials[0].GetSelectState())
        {
            count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.exgoods1) / item.m_jobGoods.exgoodsnum1 < count ? Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.exgoods1) / item.m_jobGoods.exgoodsnum1 : count;
        }

        if (m_canSelectMaterials[1].GetSelectState())
        {
            count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.exgoods2) / item.m_jobGoods.exgoodsnum2 < count ? Singleton<GoodsMode>.Instance.getGoodsCountInBag(item.m_jobGoods.exgoods2) / item.m_jobGoods.exgoodsnum2 : count;
        }

        //计算体力
        uint vigCount = MeVo.instance.vigour / m_curMadeItem.m_jobGoods.vp;

        count = vigCount > count ? count : vigCount;

        return count;
    }

    private void UpdateDropProb()
    {
        if (m_curMadeItem == null)
            return;
        SysDrop dropData = null, dropData1 = null, dropData2 = null;
        uint count = 0;
        //计算道具的颜色
        List<int> colors = new List<int>();
        for (int i = 0; i < m_canSelectMaterials.Length; i++)
        {
            if (m_canSelectMaterials[i].m_goodsId != 0 && m_canSelectMaterials[i].GetSelectState())
                count++;
        }

        // A recipe with no base drop entries hides both the chance rows and the optional material
        // block.
        if (m_curMadeItem.m_jobGoods.drop_show1.Length == 0)
        {
            m_probGrid.SetActive(false);
            m_canSelectObj.SetActive(false);
            return;
        }

        m_probGrid.SetActive(true);
        m_canSelectObj.SetActive(true);
        // Each drop_list entry holds the goods id at index 0 and the chance at index 2 in
        // hundredths of a percent; 2500 shows as 25%.
        dropData = BaseDataMgr.instance.GetDataById<SysDrop>(m_curMadeItem.m_jobGoods.drop_show1[0]);
        uint[][] top = dropData.drop_list;
        // With more pooled rows than entries, the extra rows are hidden. Otherwise rows are reused
        // and new ones are cloned as needed. Either way, colors gets one color per entry in row
        // order, so colors[i] matches top[i].
        if (m_dropProbs.Count > top.Length)
        {
            for (int i = 0; i < m_dropProbs.Count; i++)
            {
                m_dropProbs[i].SetActive(i < top.Length);
                if (i < top.Length)
                {
                    float percent = top[i][2] * 0.01f;
                    string data = string.Empty;
                    if (GoodsConst.IsEquip(top[i][0]))
                    {
                        int color = BaseDataMgr.instance.GetDataById<SysEquipVo>(top[i][0]).color;
                        data = string.Format(GoodsConst.GetQualityColorFormat(color), GoodsConst.GetColorName2(color) + percent + "%");
                        colors.Add(color);
                    }
                    else
                    {
                        int color = BaseDataMgr.instance.GetDataById<SysItemVo>(top[i][0]).color;
                        data = string.Format(GoodsConst.GetQualityColorFormat(color), GoodsConst.GetColorName2(color) + percent + "%");
                        colors.Add(color);
                    }
                    m_dropProbs[i].FindInChild<UILabel>("data1").text = data;
                }

            }
        }
        else
        {
            GameObject child = null;
            for (int i = 0; i < top.Length; i++)
            {
                if (i < m_dropProbs.Count)
                {
                    child = m_dropProbs[i];
                }
                else
                {
                    child = NGUITools.AddChild(m_probGrid.gameObject, m_probPrefab);
                    m_dropProbs.Add(child);
                }
                string data = string.Empty;
                uint itemId = top[i][0];
                if (GoodsConst.IsEquip(top[i][0]))
                {
                    int color = BaseDataMgr.instance.GetDataById<SysEquipVo>(top[i][0]).color;
                    data = string.Format(GoodsConst.GetQualityColorFormat(color), GoodsConst.GetColorName2(color) + (top[i][2] * 0.01f) + "%");
                    colors.Add(color);
                }
                else
                {//非装备
                    int color = BaseDataMgr.instance.GetDataById<SysItemVo>(top[i][0]).color;
                    data = string.Format(GoodsConst.GetQualityColorFormat(color), GoodsConst.GetColorName2(color) + (top[i][2] * 0.01f) + "%");
                    colors.Add(color);
                }
                child.SetActive(true);
                child.FindInChild<UILabel>("data1").text = data;
            }
        }

        m_probGrid.Reposition();

        // Each optional slot always previews its own drop list, but its list counts toward the
        // boost only while it is selected.
        m_canSelectMaterials[0].ShowProb(BaseDataMgr.instance.GetDataById<SysDrop>(m_curMadeItem.m_jobGoods.drop_show2[0]).drop_list);
        if (m_canSelectMaterials[0].GetSelectState())
        {
            dropData1 = BaseDataMgr.instance.GetDataById<SysDrop>(m_curMadeItem.m_jobGoods.drop_show2[0]);
        }

        m_canSelectMaterials[1].ShowProb(BaseDataMgr.instance.GetDataById<SysDrop>(m_curMadeItem.m_jobGoods.drop_show3[0]).drop_list);
        if (m_canSelectMaterials[1].GetSelectState())
        {
            dropData2 = BaseDataMgr.instance.GetDataById<SysDrop>(m_curMadeItem.m_jobGoods.drop_show3[0]);
        }
        // When both optional materials are selected, the chance for each color comes from the
        // drop_show4 list instead of the sum.
        bool state = m_canSelectMaterials[1].GetSelectState() && m_canSelectMaterials[0].GetSelectState();

        // Appends a boosted figure to each row's text, built in the loop above. With one option
        // selected, the figure is the base chance plus the option's same-color chance. Example:
        // base 2500 with a same-color entry of 500 shows "25%>>30%". Nothing is appended when
        // neither option adds to that color.
        for (int i = 0; i < top.Length; i++)
        {
            float add1 = dropData1 != null ? GetAddByColor(dropData1.drop_list, colors[i]) : 0;
            float add2 = dropData2 != null ? GetAddByColor(dropData2.drop_list, colors[i]) : 0;
            float add = 0;
            if(!state)
                add = top[i][2] * 0.01f + add1 + add2;
            else
            {
                add = GetAddByColor(BaseDataMgr.instance.GetDataById<SysDrop>(m_curMadeItem.m_jobGoods.drop_show4[0]).drop_list, colors[i]);
            }
            string data1 = string.Empty;
            if (GoodsConst.IsEquip(top[i][0]))
            {
                int color = BaseDataMgr.instance.GetDataById<SysEquipVo>(top[i][0]).color;
                data1 = string.Format(GoodsConst.GetQualityColorFormat(color), (add1 + add2) > 0 ? ">>" + add + "%" : string.Empty);
            }
            else
            {
                int color = BaseDataMgr.instance.GetDataById<SysItemVo>(top[i][0]).color;
                data1 = string.Format(GoodsConst.GetQualityColorFormat(color), (add1 + add2) > 0 ? ">>" + add + "%" : string.Empty); ;
            }
            m_dropProbs[i].FindInChild<UILabel>("data1").text += data1;
        }
    }

    private int GetColor(uint goodsId)
    {
        // Equipment and items keep their color in separate tables, so the id decides which table
        // is read.
        if (GoodsConst.IsEquip(goodsId))
        {
            return BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId).color;
        }
        else
        {
            return BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId).color;
        }
    }

    private float GetAddByColor(uint[][] dropList, int color)
    {
        // Returns the chance of the first entry whose goods share the given color, as a percent,
        // or 0 when no entry matches.
        for (int i = 0; i < dropList.Length; i++)
        {
            if (GetColor(dropList[i][0]) == color)
                return dropList[i][2] * 0.01f;
        }
        return 0;
    }

    private void UpdateMakeItemCostInfo(uint curCount)
    {
        
        if (m_curMadeItem == null)
            return;
        m_selectItemNumTxt.text = curCount.ToString();
        // With no quantity chosen, the result icon shows 1 and the material slots keep their last
        // values. The vigour cost is the per-unit cost times the quantity, using 1 when the
        // quantity is 0; for example a cost of 20 and quantity 3 shows 60.
        if (m_selectItemNum == 0)
        {
            m_itemResult.setItemCount(1, true, true, false, 1);
        }
        else
        {
            m_itemResult.setItemCount(m_selectItemNum, true, true, false, 1);
            UpdateNeedMaterials(m_selectItemNum);
        }
        uint count = curCount != 0 ? curCount:1;
        m_costPower.text = (m_curMadeItem.m_jobGoods.vp * count).ToString();

    }

    public bool CheckMaterialIsEnough(AssignMadeItem item, uint count, bool showError = true)
    {

        // Runs the same three checks as OnMakingClick, in the same order, for the given count. It
        // returns false at the first failure and opens a guide view only when showError is set.
        uint check = Singleton<SubJobSkillModel>.Instance.CheckMaterialIsEnough(m_curMadeItem, count);
        if (check != 0)
        {
            if (showError)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(check);
            }
            return false;
        }

        check = Singleton<SubJobSkillModel>.Instance.CheckMaterialIsEnough(m_curMadeItem, m_canSelectMaterials, count);
        if (check != 0)
        {
            if (showError)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(check);
            }
            return false;
        }

        check = Singleton<SubJobSkillModel>.Instance.CheckPowerIsEnough(m_curMadeItem, m_myJobSkillInfo, count);
        if (check != 0)
        {
            if (showError)
            {
                Singleton<GetVigorView>.Instance.OpenView();
            }
            return false;
        }

        return true;
    }

    private void InitMadeItems(uint grade)
    {
        // Any grade above 2 gets the last label.
        if (grade == 0)
        {
            m_gradeTip.text = "全部";
        }
        else if (grade == 1)
        {
            m_gradeTip.text = "钥匙";
        }
        else if (grade == 2)
        {
            m_gradeTip.text = "圣物";
        }
        else
        {
            m_gradeTip.text = "宝珠";
        }
        m_curGrade = grade;

        // The model returns the recipes for this category under the current show-all filter.
        List<SysSubjobGoods> vos = Singleton<SubJobSkillModel>.Instance.GetSubSkillVo(grade, m_isShowAll);
        for (int i = 0; i < vos.Count; i++)
        {
            AssignMadeItem item = null;
            if (m_madeItems.Count > i)
            {
                item = m_madeItems[i];
            }
            else
            {
                GameObject child = NGUITools.AddChild(m_grid.gameObject, m_prefab);
                item = new AssignMadeItem(child);
                m_madeItems.Add(item);
            }

            item.m_thisObj.SetActive(true);
            // In show-all mode each entry is flagged by whether the skill level reaches the
            // recipe's sub_lvl; in filtered mode every entry is passed true.
            if (m_isShowAll)
            {
                item.SetData(vos[i], m_myJobSkillInfo.m_jobSkill.level >= vos[i].sub_lvl);
            }
            else
            {
                item.SetData(vos[i], true);
            }
            // Click handlers are re-attached on each reload because entries are pooled. The first
            // entry's handler is called and its toggle set on, so a recipe is always selected
            // after a reload when the list is not empty.
            item.ChangeClickHandlist(UpdateClickItemInfo);
            if (i == 0)
            {
                item.handlList(item);
                item.m_tog.value = true;
            }
            else
            {
                item.m_tog.value = false;
            }
        }
        m_grid.Reposition();
        m_grid.repositionNow = true;
        m_scrollview.ResetPosition();

        // Hides the trailing pooled entries beyond the new recipe count. Example: 8 pooled and 5
        // recipes hides indices 7, 6 and 5.
        if (m_madeItems.Count > vos.Count)
        {
            for (int i = 0; i < m_madeItems.Count - vos.Count; i++)
            {
                m_madeItems[m_madeItems.Count - i - 1].m_thisObj.SetActive(false);
            }
        }
    }



    public void UpdateClickItemInfo(AssignMadeItem item)
    {
        // Clicking the recipe whose item is already shown returns early, which keeps the chosen
        // quantity.
        if (m_itemResult.GoodsId != 0 && m_itemResult.GoodsId == item.m_jobGoods.item_show)
            return;
        m_curMadeItem = item;
        m_selectItemNum = 0;
        // For type 4 recipes the shown result id depends on the player's job: job 2 adds 100000
        // and job 3 adds 200000. For other jobs the result icon is left unchanged.
        if (item.m_jobGoods.type == 4)
        {
            if (MeVo.instance.job == 1)
            {
                m_itemResult.setGoods(item.m_jobGoods.item_show);
            }
            else if (MeVo.instance.job == 2)
            {
                m_itemResult.setGoods(item.m_jobGoods.item_show + 100000);
            }
            else if (MeVo.instance.job == 3)
            {
                m_itemResult.setGoods(item.m_jobGoods.item_show + 200000);
            }
        }
        else
        {
            m_itemResult.setGoods(item.m_jobGoods.item_show);
            
        }
        m_itemResult.updateGoodsSprite();

        // The materials for one unit are shown first. The silent add then raises the quantity from
        // 0 to 1 when affordable, and still to 1 when not.
        UpdateNeedMaterials(1);

        OnChangeNumBtnClick(1, false);

        UpdateDropProb();
    }

    private void UpdateNeedMaterials(uint count)
    {
        // The count is unsigned, so this only turns 0 into 1, keeping the slots from showing zero
        // amounts.
        if (count <= 0)
            count = 1;
        m_materials[0].SetData(m_curMadeItem.m_jobGoods.goods1, m_curMadeItem.m_jobGoods.goodsnum1*count);
        bool state = m_curMadeItem.m_jobGoods.goods2 != 0;
        m_materials[1].m_thisObj.SetActive(state);
        if (state)
            m_materials[1].SetData(m_curMadeItem.m_jobGoods.goods2, m_curMadeItem.m_jobGoods.goodsnum2 * count);
        state = m_curMadeItem.m_jobGoods.goods3 != 0;
        m_materials[2].m_thisObj.SetActive(state);
        if (state)
            m_materials[2].SetData(m_curMadeItem.m_jobGoods.goods3, m_curMadeItem.m_jobGoods.goodsnum3 * count);

        // Both optional slots are always filled, scaled by the quantity like the fixed materials.
        m_canSelectMaterials[0].SetData(m_curMadeItem.m_jobGoods.exgoods1, m_curMadeItem.m_jobGoods.exgoodsnum1 * count);
        m_canSelectMaterials[1].SetData(m_curMadeItem.m_jobGoods.exgoods2, m_curMadeItem.m_jobGoods.exgoodsnum2 * count);
    }
}
