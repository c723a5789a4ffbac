/*
 * Drives the life-skill panel: two left-hand toggle buttons, built in Init as SubSkillItem
 * objects, select a skill, and selecting one calls UpdateClickInfo. That call shows either the
 * scene-skill or the collect-skill sub-panel, fills in the name, description, experience bar and
 * upgrade costs, and rebuilds the right-hand list. Data arrives through the SubJobSkillModel event
 * registered in OnRegiest: a full skill list fills both buttons and selects the first one, while
 * an upgrade reply raises one skill's level and refreshes it. UpdateExpInfo stores exp and cost
 * values in fields that OnUpgradeClick checks before asking SubJobSkillControl to upgrade. Both
 * right-hand lists reuse pooled clones of each grid's first child.
 */
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using Com.Game.Module.Guild;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
/// <summary>
/// 生活保存技能的界面
/// </summary>
public class SubJobSkillView : SimpleView
{
    public UIToggle m_sceneSkill;
    public UIToggle m_dailySkill;
    UILabel m_skillNameAndLevel;
    UILabel m_skillDesc;
    GameObject m_sceneSkillObj;
    GameObject m_roleSkillObj;
    UILabel m_goldNeed;
    UILabel m_medalNeed;
    Button m_upgradeBtn;

    UIScrollView m_scrollview;
    UIGrid m_grid;
    UIScrollView m_scrollview_subskill;
    UIGrid m_grid_subskill;

    GameObject m_prefab;
    GameObject m_prefab_subskill;

    /// <summary>
    /// Selected button, assigned by SubSkillItem when its toggle turns on; it stays null until the
    /// first selection.
    /// </summary>
    public SubSkillItem m_curItem;

    /// <summary>
    /// Pool for the scene-skill grid; entries are reused by index and surplus ones are hidden,
    /// never destroyed.
    /// </summary>
    List<SubSkillShowItem> m_subShowItems = new List<SubSkillShowItem>();
    /// <summary>
    /// Pool of cloned cells for the collect-skill grid, managed the same way as m_subShowItems.
    /// </summary>
    List<GameObject> m_itemContainers = new List<GameObject>();
    /// <summary>
    /// Index 0 is the base-skill button and index 1 the scene-skill button; DataUpdateWithParam
    /// relies on this order.
    /// </summary>
    List<SubSkillItem> m_subskillItems = new List<SubSkillItem>();

    UISlider m_expSlider;
    UILabel m_exp;


    /// <summary>
    /// Values written by UpdateExpInfo for the shown skill and read by OnUpgradeClick, so the
    /// checks there use whatever skill was displayed last.
    /// </summary>
    uint CurGoldNeed;
    uint CurCanUseExp;
    uint CurExpSlot;
    uint CurMedalNeed ;
    

    protected override void Init()
    {
        base.Init();
        // Cleared first so that running Init again does not keep earlier buttons in the list.
        m_subskillItems.Clear();
        m_sceneSkillObj = FindChild("scene_skill");
        m_roleSkillObj = FindChild("sub_skill");

        m_skillNameAndLevel = this.FindInChild<UILabel>("center/skill_lvl/Label");
        m_skillDesc = this.FindInChild<UILabel>("center/desc");
        m_goldNeed = this.FindInChild<UILabel>("center/cost/jinbi/Label");
        m_medalNeed = this.FindInChild<UILabel>("center/cost/madel/Label");
        m_upgradeBtn = this.FindInChild<Button>("center/upgrade_btn");

        m_scrollview = NGUITools.FindInChild<UIScrollView>(m_sceneSkillObj, "right/scrollview");
        m_grid = NGUITools.FindInChild<UIGrid>(m_scrollview.gameObject, "grid");

        m_scrollview_subskill = NGUITools.FindInChild<UIScrollView>(m_roleSkillObj, "right/scrollview");
        m_grid_subskill = NGUITools.FindInChild<UIGrid>(m_scrollview_subskill.gameObject, "grid");

        // The first child of each grid acts as the template: it is hidden here and cloned with
        // NGUITools.AddChild when the pools grow.
        m_prefab = m_grid.transform.GetChild(0).gameObject;
        m_prefab_subskill = m_grid_subskill.transform.GetChild(0).gameObject;

        m_prefab.SetActive(false);
        m_prefab_subskill.SetActive(false);

        NGUITools.FindInChild<Button>(m_roleSkillObj, "making_btn").onClick = OnOpenMakingViewBtnClick;

        m_upgradeBtn.onClick = this.OnUpgradeClick;

        m_expSlider = this.FindInChild<UISlider>("center/slider");
        m_exp = this.FindInChild<UILabel>("center/slider/value");


        // Creating a SubSkillItem binds its toggle to UpdateClickInfo on SkillMainView's
        // m_subSkillView, so that view must already be reachable at this point.
        SubSkillItem item = new SubSkillItem(FindChild("left/btns/btn_baseSkill"));
        m_subskillItems.Add(item);

        SubSkillItem s = new SubSkillItem(FindChild("left/btns/btn_sceneSkill"));
        m_subskillItems.Add(s);
    }

    public void UpdateExp(uint exp)
    { 
        // Exp updates that arrive before any skill is selected are dropped.
        if(m_curItem==null)
        {
            return;
        }
        m_curItem.m_jobSkill.exp = exp;
        UpdateExpInfo(m_curItem);
    }

    void OnOpenMakingViewBtnClick(GameObject go)
    {
        if(m_curItem.m_skillType == SubSkilType.IronSmith)
        {
            Singleton<SubJobMakeView>.Instance.InitOpenView(m_curItem);
        }
        else
        {
            Singleton<SubJobMakeView>.Instance.InitOpenView(m_curItem);
        }
    }

    /// <summary>
    /// 更新点击之后展示的内容
    /// </summary>
    /// <param name="jobInfo"></param>
    public void UpdateClickInfo(SubSkillItem jobInfo)
    {
        m_sceneSkillObj.SetActive(jobInfo.m_subSkillType == SubSkillSubType.SceneSkill);
        m_roleSkillObj.SetActive(jobInfo.m_subSkillType == SubSkillSubType.CollectSkill);

        UpdateExpInfo(jobInfo);
        // The name and description arrays are indexed by enum value minus one, so both enums start
        // at 1; for example, skill type 2 reads name[1].
        m_skillNameAndLevel.text = jobInfo.GetLvlInfo().name[(uint)jobInfo.m_skillType-1] + "   " + jobInfo.m_jobSkill.level.ToString();
        SysMiscClient desc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1001);
        m_skillDesc.text = desc.character[(uint)jobInfo.m_subSkillType - 1][(uint)jobInfo.m_skillType - 1];
         

        if (jobInfo.m_subSkillType == SubSkillSubType.SceneSkill)
        {
            CreateSubSkillShowItem((uint)jobInfo.m_skillType);
        }
        else if(jobInfo.m_subSkillType == SubSkillSubType.CollectSkill)
        {
            CreateSubSkillShowItem2((uint)jobInfo.m_skillType, jobInfo.m_jobSkill.level);
        } 
    }


    /// <summary>
    /// Computes progress within the current level. Example at level 2, where this level's row has
    /// exp 100, the next has 250 and the player has 160: the slot is 150, the usable exp is 60, the
    /// slider shows 0.4 and the label reads "60/150".
    /// </summary>
    void UpdateExpInfo(SubSkillItem jobInfo)
    {
        uint myLevel = jobInfo.m_jobSkill.level;
        uint myType = (uint)jobInfo.m_subSkillType;
        // The maximum level is taken as the number of SysSubjobLvl rows of this type, so this
        // assumes one row per level.
        uint maxLevel = (uint)BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().FindAll(g => g.type == myType).Count;
        uint exp = jobInfo.m_jobSkill.exp;
        if (jobInfo.m_jobSkill.level == 1)
        {
            SysSubjobLvl nextLvlData = BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().Find(g => g.lvl == myLevel + 1 && g.type == myType);
            // At level 1 the slot is the next row's exp itself, not a difference between two rows.
            CurExpSlot = nextLvlData.exp;
            // Casting to int before Mathf.Abs turns the unsigned difference into a distance, so an
            // exp below the row value still gives a positive number.
            CurCanUseExp = (uint)Mathf.Abs((int)(exp - jobInfo.GetLvlInfo().exp));
            CurMedalNeed = nextLvlData.guild;
            CurGoldNeed = nextLvlData.gold;
        }
        else
        {
            // At the top level the costs read 0 and the bar is full, and the method returns before
            // any next-level row is looked up.
            if (jobInfo.m_jobSkill.level == maxLevel)
            {
                m_exp.text = "已达到最大等级";
                m_expSlider.value = 1;
                m_goldNeed.text = "0";
                m_medalNeed.text = "0";
                CurGoldNeed = 0;
                return;
            }

            SysSubjobLvl nextLvlData = BaseDataMgr.instance.GetDataListByType<SysSubjobLvl>().Find(g => g.lvl == myLevel + 1 && g.type == myType);
            SysSubjobLvl nowLvlData = jobInfo.GetLvlInfo();
            CurExpSlot = nextLvlData.exp - nowLvlData.exp;
            CurCanUseExp = (uint)Mathf.Abs((int)(exp - jobInfo.GetLvlInfo().exp));
            CurMedalNeed = nextLvlData.guild;
            CurGoldNeed = nextLvlData.gold;
        }
      
        m_goldNeed.text = CurGoldNeed.ToString();
        m_medalNeed.text = CurMedalNeed.ToString();

        m_expSlider.value = CurCanUseExp / (float)CurExpSlot;
        m_exp.text = CurCanUseExp + "/" + CurExpSlot;

    }

    void OnUpgradeClick(GameObject go)
    {
        
        // Checks run in order: exp, then guild devotion against CurMedalNeed, then gold; the first
        // one that fails shows its own message.
        if (CurCanUseExp >= CurExpSlot)
        { 
            if (Singleton<GuildMode>.Instance.Devotion >= CurMedalNeed)
            {
                // If ordinary gold is short but valuable gold covers the cost, a confirmation
                // dialog is shown and the upgrade is sent only from its callback. In every other
                // case the request goes out directly.
                if (MeVo.instance.gold < CurGoldNeed && MeVo.instance.valuableGold >= CurGoldNeed)
                {
                    string gold = LanguageManager.GetWord("CostGold");

                    ConfirmMgr.Instance.ShowCommonAlert2(gold, "COSTVALUABLEGOLD", () =>
                    {
                        Singleton<SubJobSkillControl>.Instance.UpgradeSkill((uint)m_curItem.m_skillType, (ushort)(m_curItem.m_jobSkill.id));
                    }, string.Empty, null, string.Empty);
                }
                else
                {
                    Singleton<SubJobSkillControl>.Instance.UpgradeSkill((uint)m_curItem.m_skillType, (ushort)(m_curItem.m_jobSkill.id));
                }
            }
            else
            {
                MessageManager.Show("家族贡献不足", MessageManager.ShowType.NORMAL); 
            }
        }
        else
        {
            MessageManager.Show("经验不足", MessageManager.ShowType.NORMAL); 
        }
    }

    protected override void OnRegiest()
    {
        base.OnRegiest();
        // Paired with the removal in OnRemove so the handler is attached only while the view is
        // registered.
        Singleton<SubJobSkillModel>.Instance.dataUpdatedWithParam += DataUpdateWithParam;
    }

    protected override void OnRemove()
    {
        Singleton<SubJobSkillModel>.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
    }

    void DataUpdateWithParam(object sender, int code, object param)
    {
        // Only the first PSubjob in the list is read; its id becomes the SubSkilType given to both
        // buttons.
        if (code == Singleton<SubJobSkillModel>.Instance.UpdateMySubSkillInfo)
        {
            Show();
            List<PSubjob> m_pSubJobData = (List<PSubjob>)param;
            SubSkilType type = (SubSkilType)m_pSubJobData[0].id; 
            List<PSubjobSkill> sub = m_pSubJobData[0].skills;
            for (int i = 0; i < sub.Count; i++)
            { 
                // A skill with id 1 fills the base-skill button and one with id 2 fills the
                // scene-skill button; other ids are ignored.
                if (sub[i].id == 1)
                {
                    m_subskillItems[0].SetData(type, sub[i]);
                }
                if (sub[i].id == 2)
                {
                    m_subskillItems[1].SetData(type, sub[i]);
                } 
                // Turning the first toggle on fires SubSkillItem.OnStateChange, which calls
                // UpdateClickInfo and sets m_curItem.
                m_subskillItems[0].m_thisObj.GetComponent<UIToggle>().value = true;
            }
        }
        else if (code == Singleton<SubJobSkillModel>.Instance.UpgradeSkillInfo)
        {
            SubjobUpSkillMsg_141_3 msg = (SubjobUpSkillMsg_141_3)param;
            // Finds the button by job type and skill id, stores the new level on its PSubjobSkill,
            // then redraws the panel from it.
            SubSkillItem item = m_subskillItems.Find(g => (uint)g.m_skillType == msg.jobId && g.m_jobSkill.id == msg.skillId);
            item.m_jobSkill.level = msg.skillLevel;
            UpdateClickInfo(item);
        }
    }

    //生成技能界面右侧技能图片
    public void CreateSubSkillShowItem(uint type)
    {
        List<SysItemVo> itemData = null;
        itemData = BaseDataMgr.instance.GetDataListByType<SysItemVo>().FindAll(g => (g.type == 15));

        if (type == 1)
        {
            itemData = itemData.FindAll(g => (g.subtype == 1));
        }
        else if (type == 2)
        {
            itemData = itemData.FindAll(g => (g.subtype == 5));
        }
        else if (type == 3)
        {
            itemData = itemData.FindAll(g => (g.subtype == 9));
        }


        for (int i = 0; i < itemData.Count; i++)
        {
            SubSkillShowItem item =null;
            // Existing pooled entries are reused by position, and new ones are cloned from
            // m_prefab only when the list is longer than the pool.
            if (m_subShowItems.Count > i)
            {
                item = m_subShowItems[i];
            }
            else{
                GameObject itemobj = NGUITools.AddChild(m_grid.gameObject, m_prefab);
                 item = new SubSkillShowItem(itemobj);
                m_subShowItems.Add(item);
            }
            item.m_thisObj.SetActive(true);
            item.SetData(itemData[i]);
        }

        // Hides the surplus from the end; for example, with 5 pooled and 3 needed, the loop hides
        // indices 4 and 3.
        if (m_subShowItems.Count > itemData.Count)
        {
            for (int i = 0; i < m_subShowItems.Count - itemData.Count; i++)
            {
                m_subShowItems[m_subShowItems.Count - i - 1].m_thisObj.SetActive(false);
            }
        }

        // Reposition is needed so the grid lays out only the cells that are active now.
        m_grid.Reposition();
    }


    /// <summary>
    /// Fills the collect-skill grid from SysSubjobGoods rows: type 1 or 2 selects rows of that
    /// type, and any other type selects rows of type 3 or 4.
    /// </summary>
    public void CreateSubSkillShowItem2(uint type, uint level)
    {
        List<SysSubjobGoods> skillUpData = null;
        if (type == 1)
        {
            skillUpData = BaseDataMgr.instance.GetDataListByType<SysSubjobGoods>().FindAll(g => g.type == 1);
        }
        else if (type == 2)
        {
            skillUpData = BaseDataMgr.instance.GetDataListByType<SysSubjobGoods>().FindAll(g => g.type == 2);
        }
        else
        {
            skillUpData = BaseDataMgr.instance.GetDataListByType<SysSubjobGoods>().FindAll(g => g.type == 3 || g.type == 4);
        }

        for (int i = 0; i < skillUpData.Count; i++)
        {
            GameObject itemobj = null;
            if (m_itemContainers.Count > i)
            {
                itemobj = m_itemContainers[i];
            }
            else
            {
                GameObject obj = NGUITools.AddChild(m_grid_subskill.gameObject, m_prefab_subskill);
                itemobj = obj;
                m_itemContainers.Add(obj);
            }
            // AddMissingComponent adds the ItemContainer only the first time, so reused cells keep
            // theirs.
            ItemContainer icon = NGUITools.FindChild(itemobj, "icon").gameObject.AddMissingComponent<ItemContainer>().initContainer();
            itemobj.SetActive(true);
            // For type-4 rows the shown item id depends on the player's job: job 2 adds 100000 and
            // job 3 adds 200000. For any other job, setGoods is not called for that row.
            if (skillUpData[i].type == 4)
            {
                switch (MeVo.instance.job)
                {
                    case 1:
                        icon.setGoods(skillUpData[i].item_show, 0, true);
                        break;
                    case 2:
                        icon.setGoods(skillUpData[i].item_show + 100000, 0, true);
                        break;
                    case 3:
                        icon.setGoods(skillUpData[i].item_show + 200000, 0, true);
                        break;
                }
            }
            else
            {
                icon.setGoods(skillUpData[i].item_show, 0, true);
            }
            icon.updateGoodsSprite();
            UILabel lvlLabel = NGUITools.FindInChild<UILabel>(itemobj.gameObject, "lvl");
            // The level label is shown only while the row's sub_lvl is above the current skill
            // level, and it then shows the level required.
            NGUITools.SetActive(lvlLabel, skillUpData[i].sub_lvl > level);
            if (lvlLabel.gameObject.activeSelf)
            {
                lvlLabel.text = skillUpData[i].sub_lvl.ToString();
            }
        }

        if (m_itemContainers.Count > skillUpData.Count)
        {
            for (int i = 0; i < m_itemContainers.Count - skillUpData.Count; i++)
            {
                m_itemContainers[m_itemContainers.Count - i - 1].SetActive(false);
            }
        }
        m_grid_subskill.Reposition();
    }
}
