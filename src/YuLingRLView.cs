/*
 * Drives the soul-map upgrade tab. Init caches the labels and the ball and line sprites. After
 * that, stage, cost, ball lighting, attribute list and owned amount are redrawn from YuLingModel
 * whenever the level shown in m_ylLevel differs from the model's level. Show seeds the ball
 * bonuses and does a silent refresh, while later refreshes arrive through UpdateLvlInfo, which
 * plays the level-up effect by default. UpdateCost stores CurCost, and OnUpgradeClick compares the
 * owned amount against it to either request an upgrade from YuLingControl or open the item guide.
 * Ball and line sprites are addressed by child index within a ten-level stage.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using Proto;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class YuLingRLView : SimpleView
{
    private UILabel m_stageLevel;
    private UILabel m_ylLevel;
    private GameObject m_promoteTip;
    private UILabel m_promoteTipTxt;
    private UISprite m_promoteIcon;
    private UIGrid m_attrGrid;
    private GameObject m_attrPrefab;
    private UILabel m_owner;
    private UILabel m_needMaterials;
    private UILabel m_nextLevelTips;
    private Button m_upgradeBtn;
    private Button m_add;
    private GameObject m_costObj;
    private GameObject m_maxTipIcon;
    private GameObject m_costObj1;
    private GameObject m_costObj2;

    private List<UISprite> m_balls = new List<UISprite>();
    private List<UISprite> m_lines = new List<UISprite>();

    /// <summary>
    /// Cost of the next level, set by UpdateCost and read by OnUpgradeClick; it keeps its previous
    /// value when UpdateCost finds no row or the level is max.
    /// </summary>
    private uint CurCost; //当前灵力消耗

    protected override void Init()
    {
        base.Init();
        m_stageLevel = FindInChild<UILabel>("left/title/name");
        m_ylLevel = FindInChild<UILabel>("right/title/level");
        m_promoteTip = FindChild("left/tips");
        m_promoteTipTxt = FindInChild<UILabel>("left/tips/tips");
        m_promoteIcon = FindInChild<UISprite>("left/tips/icon");
        
        m_needMaterials = FindInChild<UILabel>("right/cost/0/value");
        m_owner = FindInChild<UILabel>("right/cost/1/value");


        GameObject balls = FindChild("left/balls");
        m_nextLevelTips = FindInChild<UILabel>("left/tips/tips");

        // Only children carrying a UISprite are kept, in transform order, and that order is the
        // ball index used by UpdateBallsState and UpdateBallAttribute.
        m_balls.Clear();
        for (int i = 0; i < balls.transform.childCount; i++)
        {
            UISprite sp = balls.transform.GetChild(i).GetComponent<UISprite>();
            if (sp != null)
            {
                m_balls.Add(sp);
            }
        }

        GameObject lines = FindChild("left/lines");
        // Line sprites are collected the same way; line i joins ball i and ball i+1.
        m_lines.Clear();
        for (int i = 0; i < lines.transform.childCount; i++)
        {
            UISprite sp = lines.transform.GetChild(i).GetComponent<UISprite>();
            if (sp != null)
            {
                m_lines.Add(sp);
            }
        }


        m_upgradeBtn = FindInChild<Button>("right/btn_upgrade");
        m_upgradeBtn.onClick = OnUpgradeClick;

        m_add = FindInChild<Button>("right/cost/1/add");
        m_add.onClick = OnAdd;
        m_attrGrid = FindInChild<UIGrid>("right/grid");
        // The grid's first child serves as the row template for UpdateAttrList and is hidden so it
        // does not appear as a row itself.
        m_attrPrefab = m_attrGrid.transform.GetChild(0).gameObject;
        m_attrPrefab.SetActive(false);


        m_costObj = FindChild("right/cost");
         m_maxTipIcon = FindChild("right/maxTipIcon");
        m_costObj1 = FindChild("right/cost/0/cost_icon/cost_icon");
        m_costObj2 = FindChild("right/cost/1/cost_icon/cost_icon");
        // Both cost slots show the same goods id that OnAdd opens in the acquisition guide, with
        // the item background hidden.
        ItemContainer item1 = NGUITools.AddMissingComponent<ItemContainer>(m_costObj1);
        item1.initContainer();
        item1.setGoods(900041, 0, true);
        item1.updateGoodsSprite();
        item1.HideBg();

        ItemContainer item2 = NGUITools.AddMissingComponent<ItemContainer>(m_costObj2).initContainer();
        item1.initContainer();
        item2.setGoods(900041, 0, true);
        item2.updateGoodsSprite();
        item2.HideBg();
    }

    public override void Show()
    {
        base.Show();
        // Ball bonuses are seeded here because UpdateLvlInfo reloads them only when the level
        // changes into the first level of a stage.
        UpdateBallAttribute(Singleton<YuLingModel>.Instance.YuLingLevel);
        // false suppresses the level-up effect when the tab opens.
        UpdateLvlInfo(false);
    }

    private void OnUpgradeClick(GameObject go)
    {
        // CurCost comes from the last UpdateCost call; with too little owned, the player is sent
        // to the acquisition guide instead of the upgrade being requested.
        if (Singleton<YuLingModel>.Instance.m_lingLi >= CurCost)
        {
            Singleton<YuLingControl>.Instance.YuLingUpgrade();
        }
        else
        {
            OnAdd(null);
        }
    }

    private void OnAdd(GameObject go)
    {
        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900041);
    }

    #region 魂图符石等信息显示
    /// <summary>
    /// 更新魂图六个符石的属性加成数值
    /// </summary>
    /// <param name="level"></param>
    private void UpdateBallAttribute(uint level)
    {
        // GetIndexByLevel gives the table level for the first ball, and each following ball reads
        // the next consecutive row, so ball i shows the row at start + i. If a row is missing,
        // continue skips the increment, so later balls look up that same level.
        uint tempLevel = Singleton<YuLingModel>.Instance.GetIndexByLevel(level);
        for (int i = 0; i < m_balls.Count; i++)
        {
            SysEleSoulLevel data = BaseDataMgr.instance.GetDataListByType<SysEleSoulLevel>().Find((SysEleSoulLevel g) => g.level == tempLevel);
            if (data == null)
            {
                continue;
            }
            Dictionary<string, string> attrDic = Assets.Scripts.com.game.consts.PlayerConst.GetDicByAttr(data.attribute);
            UILabel label = NGUITools.FindInChild<UILabel>(m_balls[i].gameObject, "GameObject/Label");
            UISprite sprite = NGUITools.FindInChild<UISprite>(m_balls[i].gameObject, "GameObject/Sprite");
            foreach (KeyValuePair<string, string> attrKv in attrDic)
            {
                label.text = attrKv.Key + "+" + attrKv.Value;
            }
            // The backing sprite is sized to the text plus 12 units on each axis and moved onto
            // the label so it frames the text.
            sprite.SetDimensions(label.width + 12, label.height + 12);
            sprite.transform.localPosition = label.transform.localPosition;
            tempLevel++;
        }

    }

    /// <summary>
    /// 更新魂图等级信息
    /// </summary>
    /// <param name="ShowEffect">是否显示升级特效</param>
    public void UpdateLvlInfo(bool ShowEffect = true)
    {

        // Hidden views skip the refresh; Show runs it again when the tab is opened.
        if (!IsVisible)
        {
            return;
        }
        uint level = Singleton<YuLingModel>.Instance.YuLingLevel;

        // The label doubles as the last drawn level, so it must hold a parseable number or
        // uint.Parse throws. Every level-dependent part redraws only when it differs from the
        // model.
        if (level != uint.Parse(m_ylLevel.text))
        {
            SetStage(level);
            UpdateCost(level);
            UpdateBallsState(level, ShowEffect);
            UpdateAttrList(level);
            CheckIsMaxLevel();
            // Levels 1, 11, 21 and so on start a new stage, so the ball bonuses are reloaded for
            // it.
            if (level % 10 == 1)
            {
                UpdateBallAttribute(level);
            }
            m_ylLevel.text = level.ToString();
        }
        // The owned amount is refreshed even when the level is unchanged.
        UpdateOwenrLingLi();
    }

    /// <summary>
    /// 设置魂图阶段信息
    /// </summary>
    /// <param name="ylLevel">魂图等级</param>
    private void SetStage(uint ylLevel)
    {
        // The stage is the level rounded up to tens: level 15 gives 1 + 1 = 2, level 20 gives 2 +
        // 0 = 2, and level 0 gives 0.
        uint stage = 0;
        stage += ylLevel / 10;
        stage += (uint)((ylLevel % 10) > 0 ? 1 : 0);
        m_stageLevel.text = string.Format("{0}阶魂图", stage);
    }
    /// <summary>
    /// 是否是魂图满级
    /// </summary>
    private void CheckIsMaxLevel()
    {
        m_upgradeBtn.SetActive(!Singleton<YuLingModel>.Instance.IsMaxLevel);
        m_costObj.SetActive(!Singleton<YuLingModel>.Instance.IsMaxLevel);
        m_maxTipIcon.SetActive(Singleton<YuLingModel>.Instance.IsMaxLevel);
    }

    public void CreateEffect(uint id, GameObject effectParent, bool autoDestory = false)
    {
        // An effect is identified by a child named with its id, so an existing one blocks a
        // duplicate; the callback below assigns that name.
        if (NGUITools.FindChild(effectParent, id.ToString()) != null)
        {
            return;
        }
        EffectMgr.Instance.CreateUIEffect(id.ToString(), Vector3.zero, null, true, delegate(GameObject obj)
        {
            EffectControler con = obj.GetComponent<EffectControler>();
            con.SetLoop(true);
            // The created object is set to loop and placed under effectParent, then renamed to the
            // id, which UpdateEffect and the duplicate check rely on.
            EffectMgr.Instance.SetEffect(obj, "Mode", Vector3.zero, effectParent);
            obj.name = id.ToString();
            // One-shot effects are destroyed after a vp_Timer delay of 1, which also frees the
            // name for the next creation.
            if (autoDestory)
            {
                vp_Timer.In(1, () =>
                {
                    GameObject.Destroy(obj);
                });
            }

        }, false, false, true, Priority.UIObj);
    }

    /// <summary>
    /// 检查魂图下一个等级信息
    /// </summary>
    /// <param name="ylLevel"></param>
    private void CheckNextLevelInfo(uint ylLevel)
    {
        if (Singleton<YuLingModel>.Instance.IsMaxLevel) return;
        // Find returns the first row in list order whose level is at least the next level, so the
        // tip names the nearest unlock when rows are sorted by level; without such a row the tip
        // is hidden.
        SysEleSoulBall data = BaseDataMgr.instance.GetDataListByType<SysEleSoulBall>().Find(g => g.level >= ylLevel + 1);
        m_promoteTip.SetActive(data != null);
        if (data == null)
        {
            return;
        }
        m_promoteTipTxt.text = string.Format("{0}级解锁{1}", data.level, data.name);
        m_promoteIcon.spriteName = data.icon;

    }


    /// <summary>
    /// 更新灵力消耗
    /// </summary>
    /// <param name="ylLevel"></param>
    public void UpdateCost(uint ylLevel)
    {
        if (Singleton<YuLingModel>.Instance.IsMaxLevel) return;
        // The cost belongs to the next level's row, so level 4 reads the level-5 row. With no row,
        // CurCost and the label keep their old values.
        SysEleSoulLevel data = BaseDataMgr.instance.GetDataListByType<SysEleSoulLevel>().Find(g => g.level == ylLevel + 1);
        if (data != null)
        {
            CurCost = data.consume;
            m_needMaterials.text = data.consume.ToString();
        }
    }

    /// <summary>
    /// 更新拥有灵力
    /// </summary>
    public void UpdateOwenrLingLi()
    {
        m_owner.text = Singleton<YuLingModel>.Instance.m_lingLi.ToString();
    }

    /// <summary>
    ///更新符石显示状态和连线状态 
    /// </summary>
    /// <param name="ylLevel"></param>
    private void UpdateBallsState(uint ylLevel, bool showEffect)
    {
        // Position within the current ten-level stage: 13 gives 3, 20 gives 0 (a completed stage),
        // and levels below 10 stay as they are.
        uint tempLevel = ylLevel >= 10 ? ylLevel % 10 : ylLevel;
        for (int i = 0; i < m_lines.Count; i++)
        {
            if (i < tempLevel - 1)
            {
                m_lines[i].spriteName = "yl_liangxian";
            }
            else
            {
                m_lines[i].spriteName = "yl_anxian";
            }
        }


        // Position 0 means a full stage, so all balls stay coloured unless the level itself is 0.
        // Otherwise balls from index tempLevel onward are gray, so level 13 leaves balls 0 to 2
        // coloured.
        if (tempLevel == 0)
        {
            for (int j = 0; j < m_balls.Count; j++)//魂图等级为0时符石至灰
            {
                m_balls[j].IsGray = (ylLevel == 0);
            }
        }
        else
        {
            for (int j = 0; j < m_balls.Count; j++)
            {
                m_balls[j].IsGray = (j >= tempLevel);
            }
        }
        // At level 0 no looping effects are touched.
        if (ylLevel == 0) return;
        for (int i = 0; i < m_balls.Count; i++)
        {
            // The looping effect follows the same rule as the colouring: all balls at a full
            // stage, otherwise the first tempLevel balls.
            UpdateEffect(m_balls[i].gameObject, i < (tempLevel == 0 ? m_balls.Count : (int)tempLevel));
        }
        if (showEffect)
        {
            // The one-shot level-up effect goes on the newest lit ball: index 2 at level 13, and
            // the last ball at level 20.
            CreateEffect(80006, m_balls[(tempLevel == 0) ? m_balls.Count - 1 : (int)tempLevel - 1].gameObject, true);//升级光效
        }
    }
    /// <summary>
    /// 更新魂图光效
    /// </summary>
    /// <param name="obj">魂图図框</param>
    /// <param name="state">状态（true显示光效，false不显示光效）</param>
    private void UpdateEffect(GameObject obj, bool state)
    {
        // The looping effect is found by the id name CreateEffect assigns; it is created once and
        // afterwards only toggled.
        GameObject eff = NGUITools.FindChild(obj, 80004.ToString());
        if (state)
        {
            if (eff == null)
            {
                CreateEffect(80004, obj);
            }
            else
            {
                eff.SetActive(true);
            }
        }
        else
        {
            if (eff != null)
            {
                eff.SetActive(false);

            }
        }
    }
    /// <summary>
    /// 更新魂图属性列表
    /// </summary>
    /// <param name="ylLevel"></param>
    public void UpdateAttrList(uint ylLevel)
    {
        Dictionary<string, string> attrDic = Singleton<YuLingModel>.Instance.GetAttrByLevel(ylLevel);
        // The loop below indexes these rows, so at least attrDic.Count of them are expected.
        List<GameObject> tempList = VoUtils.GetGameObjList(m_attrGrid, m_attrPrefab, attrDic.Count);
        int i = 0;
        foreach (var key in attrDic.Keys)
        {
            // The extra background shows only on odd rows, which gives alternating row shading.
            NGUITools.FindChild(tempList[i], "bg (1)").SetActive(i % 2 != 0);
            NGUITools.FindInChild<UILabel>(tempList[i], "key").text = key;
            NGUITools.FindInChild<UILabel>(tempList[i], "value").text = attrDic[key];
            i++;
        }
    } 
    #endregion
}
