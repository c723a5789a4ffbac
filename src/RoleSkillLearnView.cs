/*
 * Drives a skill-upgrade panel. The left side lists skill items from two rows of slots, and the
 * right side shows the selected skill's cost, cooldown, per-level descriptions, requirements and
 * up to two material costs. `HandleAfterOpenView` builds the list and selects a skill.
 * `UpdateSelectSkillInfo` fills the right side and stores `showSkillVo`, the skill an upgrade
 * would lead to. `OnUpgradeClick` checks materials and level against that target before sending
 * `LearnSkill`. Handlers on `RoleSkillModel` and `GoodsMode`, paired in `RegisterUpdateHandler`
 * and `CancelUpdateHandler`, refresh the red points and the details when data changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.vo;
using com.game.Public.Message;
using com.game.utils;
using Assets.Scripts.com.game.module.Role.Goods;

using Com.Game.Module.Role;


public class RoleSkillLearnView : BaseView<RoleSkillLearnView>
{
    /// <summary>
    /// Its label switches between upgrade and awaken in `UpdateTips`, and `SetNeedTipsState` hides
    /// it at max level.
    /// </summary>
    private Button btn_upgrade;
    private UILabel lab_skillName;
    private UILabel lab_costMp;
    private UILabel lab_desc;
    private UILabel lab_upgradeTips;
    private UILabel lab_wakeEffect;
    private UILabel lab_levelNeed;
    private UILabel lab_cd;
    private UILabel lab_awakeningTitle;
    private UILabel lab_awakening;
    private UISprite sp_skillIcon;

    private UILabel lab_level;
    private GameObject go_maxLevel;
    /// <summary>
    /// Right-hand list of per-level descriptions. Child n-1 holds the row for skill level n, which
    /// `SetDescByGroup` and `MoveScrollview` rely on.
    /// </summary>
    private UIScrollView scv_scrollview;
    /// <summary>
    /// Left-hand skill list, shifted by `UpdateScrollPos`.
    /// </summary>
    private UIScrollView scrollView;
    private UILabel lab_starNeed;
    private UILabel lab_tips;

    private GameObject go_redPoint;

    private GameObject go_skillUp;
    private GameObject go_skillDown;    
    /// <summary>
    /// Rebuilt on every open by `InitSkillList`. Used for the red-point refresh and by
    /// `AutoSelectSkill`.
    /// </summary>
    private List<SkillItem> m_skillItems = new List<SkillItem>();
    /// <summary>
    /// Null until the first selection. `OnUpgradeClick` returns early while it is null.
    /// </summary>
    private SkillItem m_curSkillItem;

    private UILabel costNum1;
    private UILabel costNum2;
    private GameObject cost1;
    private GameObject cost2;

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.NoneLayer;
        }
    }

    public override bool IsFullUI
    {
        get
        {
            return false;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return false;
        }
    }
      
    public override int panelID
    {
        get
        {
            return 162;
        }
    }

    protected override void Init()
    {
        base.Init();
        // The two material slots. The `num` label inside each slot has that slot as its parent,
        // which lets `SetCostItemInfo` reach the slot's `Sprite` child from the label.
        cost1 = FindChild("right/cost/obj1/item");
        cost2 = FindChild("right/cost/obj2/item");

        costNum1 = NGUITools.FindInChild<UILabel>(cost1, "num");
        costNum2 = NGUITools.FindInChild<UILabel>(cost2, "num");

        btn_upgrade = FindInChild<Button>("right/btn_upgrade");
        lab_skillName = FindInChild<UILabel>("right/lab_skillName");
        lab_costMp = FindInChild<UILabel>("right/lab_cost");
        lab_desc = FindInChild<UILabel>("right/scrollview_desc/lab_desc");
        lab_upgradeTips = FindInChild<UILabel>("right/scrollview/lab_upgradeTips");
        lab_wakeEffect = FindInChild<UILabel>("right/scrollview_labwake/lab_wakeEffect");
        lab_levelNeed = FindInChild<UILabel>("right/lab_levelNeed");
        lab_cd = FindInChild<UILabel>("right/lab_cd");
        lab_awakeningTitle = FindInChild<UILabel>("right/lab_awakening");
        lab_awakening = FindInChild<UILabel>("right/lab_awakening/scrollview_awakening/lab_desc");
        sp_skillIcon = FindInChild<UISprite>("right/sp_skillIcon");
        go_skillUp = FindChild("left/scrollview/line/go_top");
        go_skillDown = FindChild("left/scrollview/line/go_down");
        lab_level = FindInChild<UILabel>("right/lab_level");
        go_maxLevel = FindChild("right/go_maxLevel");
        lab_starNeed = FindInChild<UILabel>("right/lab_starNeed");
        scv_scrollview = FindInChild<UIScrollView>("right/scrollview");
        scrollView = FindInChild<UIScrollView>("left/scrollview");
        go_redPoint = FindChild("hhhd");
        lab_tips = FindInChild<UILabel>("right/lab_tips");
        // Hidden until `UpdateTogRedPoint` sets it from the model's red-point state.
        go_redPoint.SetActive(false);
    }

    /// <summary>
    /// Adds an `ItemContainer` if needed, then shows the goods icon with the required count and
    /// writes owned/required. Example: owning 3 of 5 gives "3/5", and the `Sprite` child becomes
    /// visible. When the player is short, clicking that sprite opens the obtain guide for this
    /// goods id.
    /// </summary>
    private void SetCostItemInfo(uint goodsId, uint ownerCount, uint count, GameObject obj, UILabel itemNum)
    {
        ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
        itemContainer.setGoods(goodsId);
        itemContainer.setItemCount(count);
        itemContainer.updateGoodsSprite();
        itemNum.text = ownerCount.GetStringValue() + "/" + count;
        NGUITools.FindChild(itemNum.transform.parent.gameObject, "Sprite").SetActive(count > ownerCount);
        if (count > ownerCount)
        {
            NGUITools.FindInChild<Button>(itemNum.transform.parent.gameObject, "Sprite").onClick = o => {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
            };
        }
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        // Assigned after `Init`, since `btn_upgrade` is only found there.
        btn_upgrade.onClick = OnUpgradeClick;
    }

    private void OnUpgradeClick(GameObject go)
    {
        uint skillId = 0;
        if (m_curSkillItem == null)
        {
            return;
        }
        // Each consume entry is a [goods id, count] pair for the target skill `showSkillVo`, not
        // for the selected one. The first short entry opens its obtain guide and stops the
        // request.
        for (int i = 0; i < showSkillVo.consume.Length; i++)
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(showSkillVo.consume[i][0]) <
                showSkillVo.consume[i][1])
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(showSkillVo.consume[i][0]);
                return;
            }
        }
        // 等级不足
        if (showSkillVo.lvl > MeVo.instance.Level)
        {
            // A too-low player level opens the guide with a fixed id instead of sending the
            // request.
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900000);
            return;
        }
        // A learned skill with an evolve target requests that awakening skill. Any other learned
        // skill requests id + 1. The last two digits of an id are taken
        // as the level within its group. Example: id 10105 in a group of 5 gives 10106 % 100 = 6 >
        // 5, so nothing is sent. An unlearned skill sends its own id.
        if (m_curSkillItem.IsLearn && m_curSkillItem.SkillVo.evolve != 0)
        {
            skillId = (uint)m_curSkillItem.SkillVo.evolve;
        }
        else if (m_curSkillItem.IsLearn)
        {
            if (m_curSkillItem == null || (m_curSkillItem.SkillVo.id + 1) % 100 >
                BaseDataMgr.instance.GetDataListByType<SysSkillBaseVo>().FindAll(g => { return g.skill_group == m_curSkillItem.SkillVo.skill_group; }).Count)
            {
                return;
            }
            skillId = (uint)(m_curSkillItem.SkillVo.id + 1);
        }
        else
        {
            skillId = (uint)m_curSkillItem.SkillVo.id;
        }
        // Sends the chosen id together with the selected skill's `transfer` value, narrowed to
        // `byte`.
        Singleton<RoleSkillViewControl>.Instance.LearnSkill(skillId, (byte)m_curSkillItem.SkillVo.transfer);
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Builds the list first, so the red point is refreshed after a selection exists.
        InitSkillList();
        UpdateTogRedPoint();        
    }

    /// <summary>
    /// Uses the target row's label height as the row height and divides the view height by it to
    /// get how many rows fit. Example: row height 40 and view 200 give 5 rows, so level 7 springs
    /// the panel to y = (40*7 + 6*5)/2 = 155. Rows within view are left in place.
    /// </summary>
    private void MoveScrollview(SysSkillBaseVo skillVo)
    {
        bool scrollBarState = false;
        int level = skillVo.skill_lvl;
        GameObject go = scv_scrollview.transform.GetChild(level - 1).gameObject;
        uint offset = (uint)go.GetComponentInChildren<UILabel>().GetWH().y;
        uint vewUp = (uint)(scv_scrollview.GetComponent<UIPanel>().GetViewSize().y) / offset;
        SpringPanel sc = scv_scrollview.GetComponent<SpringPanel>();
        if (level > vewUp)
        {
            SpringPanel.Begin(scv_scrollview.gameObject, new Vector3(265.5f, (offset * level + (level - 1) * 5) / 2), 8f);
        }
        else if (scrollBarState)
        {
            scv_scrollview.ResetPosition();
        }
        // The row effect starts after 0.1 s, and the row text is rewritten after 0.4 s. In that
        // text, the group description for the skill's level is the format string and `desc` is its
        // argument.
        vp_Timer.In(0.1f, () => {
            CreateEffect(10048, go, true);
        });

        vp_Timer.In(0.4f, () => {
           go.GetComponentInChildren<UILabel>().text = string.Format(Singleton<RoleSkillModel>.Instance.GetSkillDescByGroup(skillVo, skillVo.skill_lvl), skillVo.desc);            
        });
    }

    /// <summary>
    /// The effect loads asynchronously, so all setup happens in the callback. It is parented under
    /// `effectParent` at (-4.5, 47.25, 0), named by its id, and reset to unit scale. With
    /// `autoDestory` it is destroyed after 1 s.
    /// </summary>
    public void CreateEffect(uint id, GameObject effectParent, bool autoDestory = false)
    {
        EffectMgr.Instance.CreateUIEffect(id.ToString(), Vector3.zero,
            null, true, (GameObject obj) =>
            {
                EffectControler con = obj.GetComponent<EffectControler>();
                EffectMgr.Instance.SetEffect(obj, "Mode", new Vector3(-3, 31.5f, 0) * 1.5f, effectParent);
                obj.name = id.ToString();
                if (autoDestory)
                {
                    vp_Timer.In(1f, () => {
                        GameObject.Destroy(obj);
                    });
                }
                obj.transform.localScale = Vector3.one;
            });
    }

    /// <summary>
    /// Re-renders the current selection the same way code 3 does, without changing its data.
    /// </summary>
    public void Test()
    {
        UpdateSelectSkillInfo(m_curSkillItem,false,true);
    }

    /// <summary>
    /// Code 3 carries a new `SysSkillBaseVo` for the current item. `SetData` runs first so the
    /// scroll, the details and the red point all read the new level. Code 38 refreshes the red
    /// points and re-renders with colouring and no effect. This handler needs `m_curSkillItem` to
    /// be set.
    /// </summary>
    private void DataUpateWithParam(object sender,int code,object param)
    {
        switch (code)
        {
            case 3:
                SysSkillBaseVo newSkillVo = (SysSkillBaseVo)param;
                m_curSkillItem.SetData(newSkillVo);
                MoveScrollview(newSkillVo);                
                UpdateSelectSkillInfo(m_curSkillItem, false, true);
                UpdateTogRedPoint();
                break;

            case 38:
                UpdateTogRedPoint();
                UpdateSkillsRedPoint();
                UpdateSelectSkillInfo(m_curSkillItem, true, false);
                break;

            default:
                break;
        }
    }

    private void UpdateTogRedPoint()
    {
        go_redPoint.SetActive(Singleton<RoleSkillModel>.Instance.GetRedPointState());
    }
      
    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // Each delegate added here is removed in `CancelUpdateHandler`. Otherwise the singleton
        // models would keep invoking handlers on this view.
        Singleton<RoleSkillModel>.Instance.dataUpdatedWithParam += DataUpateWithParam;
        Singleton<GoodsMode>.Instance.dataUpdated += GoodsModeUpdateData;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<RoleSkillModel>.Instance.dataUpdatedWithParam -= DataUpateWithParam;
        Singleton<GoodsMode>.Instance.dataUpdated -= GoodsModeUpdateData;
           
    }

    private void GoodsModeUpdateData(object sender, int code)
    {
        // Only the goods-changed code matters here, because material counts drive the red points
        // and the cost labels.
        if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
        {
            UpdateSkillsRedPoint();
            UpdateTogRedPoint();
            UpdateSelectSkillInfo(m_curSkillItem, true, false);
        }
    }

    private void UpdateSkillsRedPoint()
    {
        for (int i = 0; i < m_skillItems.Count; i++)
        {
            // The bool returned by `UpdateUpgradeState` is ignored here. `AutoSelectSkill` uses
            // it.
            m_skillItems[i].UpdateUpgradeState();
        }
    }

    /// <summary>
    /// Deselects the old item and selects the new one, then fills every right-side widget from the
    /// new item's data. The scroll resets only when the group changes. On the first call there is
    /// no previous item, so no reset happens.
    /// </summary>
    public void UpdateSelectSkillInfo(SkillItem skillItem, bool setColor = true, bool showEffect = false)
    {   
        bool resposition = false;
        if (m_curSkillItem != null)
        {
            m_curSkillItem.ChangeSelectState(false);
            // 选中不同技能组重置滚动条位置
            resposition = m_curSkillItem.SkillVo.skill_group != skillItem.SkillVo.skill_group;
        }                
        m_curSkillItem = skillItem;        
        m_curSkillItem.ChangeSelectState(true);

        SysSkillBaseVo skillVo = skillItem.SkillVo;

        lab_costMp.text = skillVo.active ? "法力消耗 : " + Singleton<RoleSkillModel>.Instance.GetCostTypeById(skillVo.need_type, skillVo.need_value)
            : "不消耗法力";
        // `cd` is in milliseconds. Example: 2500 shows "2.5S".
        lab_cd.text = skillVo.active ? "技能冷却 : " + ((float)(skillVo.cd) * 0.001).ToString() + "S" : "被动技能";

        lab_desc.text = skillVo.desc1.ToString();
        sp_skillIcon.SetSkillIcon((uint)skillVo.icon);
        lab_skillName.text = skillVo.name;

        uint maxLevel = (uint)BaseDataMgr.instance.GetDataListByType<SysSkillBaseVo>().FindAll(g =>{return g.skill_group == skillVo.skill_group;}).Count;
        // 如果未学习当前技能  显示上一级技能树
        lab_level.text =
            Singleton<RoleSkillModel>.Instance.GetLevelDesc(skillVo, skillItem.IsLearn);

        // An unlearned skill shows the group up to the previous level. Example: unlearned level 1
        // passes level 0.
        SetDescByGroup(skillVo.skill_group, skillItem.IsLearn ? skillItem.SkillVo.skill_lvl : skillItem.SkillVo.skill_lvl - 1, resposition, setColor,
            m_curSkillItem.SkillVo,
            showEffect);

        // The target is the `evolve` skill when one is set. Otherwise it is `next` for a learned
        // skill, or the skill itself if unlearned. A null result puts the panel into max-level
        // state.
        if (skillVo.evolve == 0)
        {
            // 如果技能已学习 展示下级（未学习）技能
            showSkillVo = skillItem.IsLearn
                ? BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)skillVo.next)
                : skillVo;
        }
        else
        {
            showSkillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)skillVo.evolve);
        }
        // 技能经验达到显示上级最大技能
        SetNeedTipsState(showSkillVo == null);

        // Shows the target's effect when the skill can awaken. Otherwise it shows the target's
        // prerequisite, coloured by whether `refineSkills` contains it. If there is neither, the
        // section is hidden.
        if (skillVo.evolve != 0)
        {
            lab_awakeningTitle.SetActive(true);
            lab_awakeningTitle.text = "觉醒技能效果";
            lab_awakening.text = "[402D27]" + showSkillVo.desc;
        }
        else if (showSkillVo != null && showSkillVo.pre != 0)
        {
            lab_awakeningTitle.SetActive(true);
            lab_awakeningTitle.text = "技能解锁条件";
            SysSkillBaseVo preSkillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)showSkillVo.pre);
            lab_awakening.text =
                string.Format(
                    Singleton<RoleSkillModel>.Instance.GetColorByBool(
                        MeVo.instance.refineSkills.Contains((uint)showSkillVo.pre)),
                    preSkillVo.name + "  LV." + preSkillVo.skill_lvl);
        }
        else
        {
            lab_awakeningTitle.SetActive(false);
        }

        // This runs after `SetNeedTipsState`, so it decides the final visibility of the star
        // label. Example: star 3 against a requirement of 5 shows "3/5" in the not-met colour.
        bool hasStarNeed = showSkillVo != null && showSkillVo.star != 0;
        lab_starNeed.SetActive(hasStarNeed);
        // 显示升级星级 觉醒技能保留此字段用于显示星级状态
        if (hasStarNeed)
        {
            bool canUp = showSkillVo.star <= Singleton<RoleSkillModel>.Instance.Star;
            lab_starNeed.text =
                "[402d27]星级要求 : [-]" +
                string.Format(Singleton<RoleSkillModel>.Instance.GetColorByBool(canUp),
                Singleton<RoleSkillModel>.Instance.Star + "/" + showSkillVo.star);
        }

        // `cost1` needs at least one consume entry and `cost2` at least two, and no further
        // entries are shown. These lines override the visibility set by `SetNeedTipsState`.
        if (showSkillVo != null)
        {
            uint[][] consume = showSkillVo.consume;
            int count = consume.Length;
            cost1.SetActive(count > 0);
            // The button reads as awaken whenever the target skill has a non-zero `evolve`.
            UpdateTips(showSkillVo.evolve);

            if (count > 0)
            {
                Vector3 v = hasStarNeed ? new Vector3(37, -184, 0) * 1.5f : new Vector3(37, -170, 0) * 1.5f;
                uint ownerCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(consume[0][0]);
                bool enoughCost1 = ownerCount >= consume[0][1];

                SetCostItemInfo(consume[0][0], ownerCount, consume[0][1], cost1, costNum1);
                if (count > 0)
                {
                    // Replaces the text `SetCostItemInfo` wrote with the same count wrapped in the
                    // enough/short colour format.
                    costNum1.text = String.Format(
                        Singleton<RoleSkillModel>.Instance.GetColorByBool(enoughCost1),
                        Singleton<GoodsMode>.Instance.getGoodsCountInBag(consume[0][0]) + "/" + consume[0][1]);
                }
                else
                {
                    costNum1.text = string.Empty;
                }
            }

            cost2.SetActive(count > 1);
            if (count > 1)
            {
                Vector3 v = hasStarNeed ? new Vector3(37, -198, 0) * 1.5f : new Vector3(37, -184, 0) * 1.5f;
                uint ownerCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(consume[1][0]);
                bool enoughCost2 = ownerCount >= consume[1][1];

                SetCostItemInfo(consume[1][0], ownerCount, consume[1][1], cost2, costNum2);
                costNum2.text = String.Format(
                    Singleton<RoleSkillModel>.Instance.GetColorByBool(enoughCost2),
                    Singleton<GoodsMode>.Instance.getGoodsCountInBag(consume[1][0]) + "/" + consume[1][1]);
                
            }


            SysSkillBaseVo nextVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)showSkillVo.evolve);
            // Both the transfer stage and the level must be met for the requirement to show as
            // satisfied.
            bool levelCanUpgrade = MeVo.instance._changJobLevel >= showSkillVo.transfer &&
                                   MeVo.instance.Level >= showSkillVo.lvl;

            
            // Example: `transfer` 2 and level 60 show "【2转】60级". With a transfer of 0, only the
            // level is shown.
            if (showSkillVo.transfer > 0)
            {
                lab_levelNeed.text = "[402d27]角色等级 : [-]" +
                                     string.Format(
                                        Singleton<RoleSkillModel>.Instance.GetColorByBool(levelCanUpgrade),
                                        "【" + showSkillVo.transfer + "转】" + showSkillVo.lvl +
                                        "级");
            }
            else
            {
                lab_levelNeed.text = "[402d27]角色等级 : [-]" +
                    string.Format(
                        Singleton<RoleSkillModel>.Instance.GetColorByBool(levelCanUpgrade),
                        showSkillVo.lvl + "级");
            }

        }
    }

    private void UpdateTips(int elv)
    {
        bool isUpgrade = elv == 0;
        lab_tips.text = isUpgrade ? "升级条件" : "觉醒条件";
        btn_upgrade.label.text = isUpgrade ? "升级" : "觉醒";
    }

    /// <summary>
    /// Collects every skill in the group and lays out one row per level 1..count. Each row is
    /// placed below the previous one with a 5 px gap. Example: heights 40 and 60 give y = 0 and
    /// -45, and the next row starts at -110. Every level must exist in the group, and the right
    /// list needs at least count children. When `setColor` is false, only the row at `level` gets a
    /// false colour flag.
    /// </summary>
    private void SetDescByGroup(uint group, int level, bool resposition, bool setColor, SysSkillBaseVo baseSkillVo,
        bool showEffect)
    {
        int count = 0;
        List<SysSkillBaseVo> groups = BaseDataMgr.instance.GetDataListByType<SysSkillBaseVo>().FindAll(g =>{ 
            return g.skill_group == group; });
        bool hasEvolveSkill = groups.Find(g => {
            return g.evolve != 0;
        }) != null;//本组技能是否有觉醒技能

        count = groups.Count;
        float offsetY = 0;
        for (int i = 1; i < count + 1; i++)
        {
            SysSkillBaseVo skillVo = groups.Find(g =>
            {
                return g.skill_lvl == i;
            });

            Transform item = scv_scrollview.transform.GetChild(i - 1);

            GameObject go = item.gameObject;
            UILabel lab_skillLevel = go.FindInChild<UILabel>("lab_upgradeTips");
            lab_skillLevel.text = Singleton<RoleSkillModel>.Instance.GetSkillDescByGroup(skillVo, level, setColor ? true : skillVo.skill_lvl != level);
            go.transform.localPosition = new Vector3(0, offsetY, 0);
            offsetY += (-lab_skillLevel.GetWH().y - 5);
        }

        // A group change resets the scroll. Otherwise `showEffect` scrolls to and highlights the
        // row of `baseSkillVo`.
        if (resposition)
        {
            scv_scrollview.ResetPosition();
        }
        else if (showEffect)
        {
            MoveScrollview(baseSkillVo);
        }
    }

    /// <summary>
    /// At max level, it hides the requirements, the button and the cost slots, and shows the max
    /// marker. This runs before the cost and star updates so that they can re-enable their parts
    /// when a target exists.
    /// </summary>
    private void SetNeedTipsState(bool isMax)
    {
        lab_levelNeed.SetActive(!isMax);
        lab_wakeEffect.SetActive(!isMax);
        btn_upgrade.SetActive(!isMax);
        cost1.SetActive(!isMax);
        cost2.SetActive(!isMax);

        go_maxLevel.SetActive(isMax);
        lab_starNeed.SetActive(!isMax);
    }

    /// <summary>
    /// Target skill of the next upgrade or awakening, set by `UpdateSelectSkillInfo` and read by
    /// `OnUpgradeClick`.
    /// </summary>
    private SysSkillBaseVo showSkillVo;

    /// <summary>
    /// Slot positions are 1-based from the child index: the top row is row 1 and the bottom row is
    /// row 2. A slot with no skill gets no item. The first learned skill, top row before bottom, is
    /// selected through the item's own click handler. If nothing is learned, the first item is
    /// selected instead.
    /// </summary>
    private void InitSkillList()
    {
        // Cleared so reopening the view doesn't duplicate items.
        m_skillItems.Clear();
        SkillItem firstSkillItem = null;
        for (int i = 0; i < go_skillUp.transform.childCount; i++)
        {
            GameObject go = go_skillUp.transform.GetChild(i).gameObject;
            SkillItem si = new SkillItem(go);
            
            SysSkillBaseVo skillVo = Singleton<RoleSkillModel>.Instance.GetSkillVoByPos((uint)(i + 1),1);
            if (skillVo == null)
            {
                continue;
            }
            bool isLearn = si.SetData(skillVo);
            if (firstSkillItem == null && isLearn)
            {
                firstSkillItem = si;
            }
            m_skillItems.Add(si);
        }

        for (int i = 0; i < go_skillDown.transform.childCount; i++)
        {
            GameObject go = go_skillDown.transform.GetChild(i).gameObject;
            SkillItem si = new SkillItem(go);
            SysSkillBaseVo skillVo = Singleton<RoleSkillModel>.Instance.GetSkillVoByPos((uint)(i+1), 2);
            if (skillVo == null)
            {
                continue;
            }
            bool isLearn = si.SetData(skillVo);
            if (firstSkillItem == null && isLearn)
            {
                firstSkillItem = si;
            }
            m_skillItems.Add(si);
        }
       
        if (firstSkillItem != null)
        {
            firstSkillItem.OnSkillBtnClick(null);
            UpdateScrollPos(firstSkillItem);
        }
        else
        {
            m_skillItems[0].OnSkillBtnClick(null);
        }        
    }

    /// <summary>
    /// Refreshes every item's upgrade state, since the loop never breaks. It then selects the first
    /// item that reports it can upgrade, if there is one.
    /// </summary>
    private void AutoSelectSkill()
    {
        SkillItem firstSkillItem = null;
        for (int i = 0; i < m_skillItems.Count; i++)
        {
            bool canUpgrade = m_skillItems[i].UpdateUpgradeState();
            if (firstSkillItem == null && canUpgrade)
            {
                firstSkillItem = m_skillItems[i];
            }
        }
        if (firstSkillItem != null)
        {
            firstSkillItem.OnSkillBtnClick(null);
            UpdateScrollPos(firstSkillItem);
        }
    }

    /// <summary>
    /// Items with x at or below 471 leave the list where it is. Example: x 600 gives pos 129 and
    /// moves the list to x = -120.
    /// </summary>
    private void UpdateScrollPos(SkillItem item)
    {
        float pos = item.go.transform.localPosition.x - 471;
        if (pos > 0)
        {
            scrollView._MoveTo(new Vector3(9 - pos, 6, 0), 8);
        }
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
    }
}
