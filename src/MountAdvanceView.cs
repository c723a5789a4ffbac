/*
 * Shows the player's mount progression and lets the player spend items on it. The panel has a
 * level progress bar, the current attributes with next-level gains, the skills unlocked by level,
 * material slots for advancing or breaking through, and two consumables (items 100403 and 100404)
 * for the grow tab. Init caches UI nodes by hierarchy path and wires click handlers.
 * HandleAfterOpenView reads MountMode's current info, picks the growth row for that level, and
 * loads the model and effects. DataUpdated reacts to MountMode and GoodsMode update codes. The
 * shared fields mountinfo, mountnow and nextMount are read throughout, and mountnow must be
 * assigned before MountNow, UpdateGoodsNum or SetGoods run.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using UnityEngine;
using Proto;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.vo;
using com.game.consts;
using com.game.data;
using com.game.utils;
using Com.Game.Module.Pet;
using Com.Game.Module.Role;
using PCustomDataType;
using com.game.Public.Message;
using com.game.module.effect;
using Assets.Scripts.com.game.module.effect;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.manager;
using com.game.module.test;
using com.game.module.fight;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.Public;
using com.game.module.login;

/// <summary>
/// Every UI reference is found by a fixed hierarchy path in Init, so renaming or moving a node in
/// the panel breaks the matching lookup.
/// </summary>
internal class MountAdvanceView : BaseView<MountAdvanceView>
{
    #region 成员变量及常量
    //UI成员
    private GameObject go_aptitudeTips;
    private GameObject go_growupTips;
    private UILabel[] useLabel = new UILabel[3];
    /// <summary>
    /// Material slots found at "new/attr/advance/jinjie/0".."2". Slot i shows the item in
    /// mountnow.goods[i][0].
    /// </summary>
    private GameObject[] goods = new GameObject[3];
    private GameObject advanceGo;
    private GameObject go_growTips;
    private Button btn_appearance;
    private UIGrid equipgrid;

    private UIToggle tog_aptitude;
    private UIToggle tog_growup;
    private SpinWithMouse modelSpin;

    private Dictionary<uint, uint> MountAttrDic = new Dictionary<uint, uint>();

    private UnitDisplay RoleModel;
    private GameObject modelContainer;
    private GameObject gridItemBase;
    private GameObject mountListGo;   //幻兽列表
    private GameObject noneObj;
    /// <summary>
    /// Set to the id of the mount in use each time the view opens. A nonzero value makes
    /// HandleAfterOpenView load the 3D model.
    /// </summary>
    public uint curSeclectGoodsId;
    private int mountindex;

    private UILabel mountjieshu;
    private UILabel mountName;
    private UILabel zhanlivalue;


    private UILabel valuetext;
    private UILabel txt;
    private UILabel lvl;
    private UILabel lab_growNum;

    private UIGrid attrgrid;
    private UISprite spr_nameBg;

    private int subType = 1;
    private UISlider slider;
    private UISlider sli_grow;

    private GameObject none;
    private GameObject go_get;
    private UISprite up_hhhd;

    private UIWidgetContainer btn_none;
    private UILabel lab_aptitude;
    private UILabel lab_growup;
    private UIGrid skillGrid;
    private UIGrid gri_growAttr;
    private UIGrid gri_getSkill;
    private GameObject skillItem;

    private GameObject go_grow;
    private GameObject go_pro;
    private GameObject go_skillBackground;
    private UIToggle ckb_pro;
    private UIToggle ckb_skill;
    /// <summary>
    /// Goods id of the selected advance material, taken from mountnow.goods[slot][0]. It is sent
    /// with request2 by both advance buttons.
    /// </summary>
    private uint curItem;
    private Button btn_use;
    private Button btn_oneKey;
    private Button btn_grow;
    private GameObject go_jinjie;
    private GameObject go_break;
    private GameObject go_good;
    private GameObject m_hhhd_0;
    private GameObject m_hhhd_1;
    private GameObject m_hhhd_2;

    private GameObject go_tips;
    private Button btn_closeTips;
    private uint clickSkill;
    private UILabel lab_skillLvl;
    private UILabel lab_skillNextLvl;
    private UILabel lab_desc;
    private UILabel lab_nextDesc;
    private UILabel lab_skillName;
    private UISprite icon_skillIcon;
    private UISprite icon_skillBg;

    private ItemContainer growupItem;
    private ItemContainer aptitudeItem;

    private SliderMove sliderMove;

    private UILabel lab_zhanli;
    private Button btn_buyGiftMount;   //购买礼包幻兽按钮
    private TweenPosition effectWidget;  //特效缓动组件对象
    /// <summary>
    /// The default of 2 applies until showEffect overwrites it from the misc table row.
    /// </summary>
    private uint effectInterval = 2;   //特效表现时间动画播放时间间隔，从配置表中获取
    private uint effectTime = 2;  //特效播放次数，从配置表中获取
    private List<UILabel> attrnames;
    private List<UILabel> attrgridattrs;
    private List<UISprite> attrgridsprites;
    private GameObject Effect;  //幻兽战力背景光效
    private GameObject Effect1;  //立即获取btn按钮特效
    /// <summary>
    /// Points at MountMode.Instance.m_CurMountInfo after Init, and is re-read at open and at the
    /// start of MountNow.
    /// </summary>
    private Proto.MountInfoMsg_68_1 mountinfo = new Proto.MountInfoMsg_68_1();
    private int jinjiechenggong;
    private int oldStar;
    /// <summary>
    /// Growth row whose level equals the current mount level, found with Find over
    /// MountMode.mountDic. Many methods dereference it, so it must be set first.
    /// </summary>
    private SysMountGrow mountnow;
    /// <summary>
    /// Growth row fetched by id mountnow.level + 1. Null means there is no next level: the
    /// max-level "none" panel shows and the advance section hides.
    /// </summary>
    private SysMountGrow nextMount;
    private SysMount mountVo;
    /// <summary>
    /// Level recorded by the last ZfValue call. The gap to the new level sets how many animated
    /// laps the progress bar plays.
    /// </summary>
    private int lastLevel;
    /// <summary>
    /// Parsed from the attr string of the item named in mountnow.aptitude_max[0], by shuju.
    /// </summary>
    private int[][] goodszizhiindex;
    private int[] goodsgrowindex;
    private UIToggle curGrowToggle;
    /// <summary>
    /// Used as a quantity floor together with the bag count in Math.Max when items are used. The
    /// local aptitudeNum declared in UpdateGoodsNum shadows the aptitudeNum field and leaves it
    /// unchanged.
    /// </summary>
    private uint growNum;
    private uint aptitudeNum;
    #endregion

    #region BaseView implement
    public override ViewLayer layerType
    {
        get { return ViewLayer.NoneLayer; }
    }

    public override int panelID
    {
        get { return 287; }
    }

    public override bool isDestroy
    {
        get { return false; }
    }
    #endregion

    /// <summary>
    /// Called at the end of both MountAttr and UpdateGrowAttr, so the power label follows either
    /// refresh.
    /// </summary>
    void UpdatePowerInfo()
    {
        lab_zhanli.text = MountMode.Instance.GetZhanli().ToString();
    }
    /// <summary>
    /// Finds skills newly unlocked at the current level by comparing the skill ids of the growth
    /// row for this level with the row for level - 1. For example, if the previous row holds
    /// {11,12} and the current one {11,12,13}, only 13 is listed. If nothing is new, the getSkill
    /// panel is left as it was.
    /// </summary>
    void ShowGetSkill()
    {
        // Growth rows are fetched by id equal to the level, so this needs both level and level - 1
        // rows to exist.
        SysMountGrow mountGrow = BaseDataMgr.instance.GetDataById<SysMountGrow>(MountMode.Instance.m_CurMountInfo.level);
        SysMountGrow lastGrow = BaseDataMgr.instance.GetDataById<SysMountGrow>(MountMode.Instance.m_CurMountInfo.level - 1u);
        List<uint> listSkill = new List<uint>();
        for (int i = 0; i < mountGrow.skill.Length; i++)
        {
            bool isExist = false;
            for (int j = 0; j < lastGrow.skill.Length; j++)
            {
                if (lastGrow.skill[j] == mountGrow.skill[i])
                {
                    isExist = true;
                }
            }
            if (!isExist)
            {
                listSkill.Add(mountGrow.skill[i]);
            }
        }
        if (listSkill.Count > 0)
        {
            go_get.SetActive(true);
            // Rows under gri_getSkill are obtained for exactly listSkill.Count entries, one per
            // new skill.
            List<GameObject> listGo = VoUtils.GetGameObjList(gri_getSkill, listSkill.Count);
            for (int i = 0; i < listGo.Count; i++)
            {
                SysSkillBaseVo skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(listSkill[i]);
                NGUITools.FindInChild<UISprite>(listGo[i], "icon").SetSkillIcon(skill.icon);
                // A null child name returns the sprite on the row itself, which gets the
                // background for the skill's color.
                NGUITools.FindInChild<UISprite>(listGo[i], null).SetBg(skill.color);
                NGUITools.FindInChild<UILabel>(listGo[i], "name").text = skill.name;
            }
            gri_getSkill.Reposition();
        }

    }

    /// <summary>
    /// Stores subType before base.OpenView so HandleAfterOpenView can read it. A value of 2
    /// switches to the skill tab after opening.
    /// </summary>
    public void OpenView(int subType)
    {
        this.subType = subType;
        base.OpenView();
    }

    /// <summary>
    /// Caches node references and assigns handlers. Handlers set here read fields such as curItem,
    /// growNum and mountnow at click time, not at wiring time.
    /// </summary>
    protected override void Init()
    {
        lab_zhanli = FindInChild<UILabel>("zhanli/zhanli");
        mountinfo = MountMode.Instance.m_CurMountInfo;
        go_jinjie = FindChild("new/attr/advance/jinjie");
        go_break = FindChild("new/attr/advance/break");
        advanceGo = FindChild("new/attr/advance");
        mountListGo = FindChild("list");
        go_grow = FindChild("new/attr/grow");
        go_pro = FindChild("new/attr/advance/attr");
        go_skillBackground = FindChild("new/attr/Sprite");
        gridItemBase = FindChild("list/ScrollView/Grid/1");
        modelSpin = FindInChild<SpinWithMouse>("left/roleBg");
        modelContainer = FindChild("left/modelContainer");

        tog_aptitude = FindInChild<UIToggle>("new/attr/grow/grow/aptitude");
        go_growTips = FindChild("func/ckb_skill/hhhd");
        // Toggle icons come from the item table rows 100403 (aptitude toggle) and 100404 (growup
        // toggle).
        tog_aptitude.FindInChild<UISprite>("icon").SetItemIcon(BaseDataMgr.instance.GetDataById<SysItemVo>(100403).icon);
        lab_aptitude = tog_aptitude.FindInChild<UILabel>("num");
        tog_growup = FindInChild<UIToggle>("new/attr/grow/grow/growup");
        tog_growup.FindInChild<UISprite>("icon").SetItemIcon(BaseDataMgr.instance.GetDataById<SysItemVo>(100404).icon);
        lab_growup = tog_growup.FindInChild<UILabel>("num");

        // Both grow toggles share one handler. It records whichever toggle became active, and that
        // choice decides the item used by OnGrowClick and the column shown by UpdateGrowAttr.
        tog_growup.onStateChange = tog_aptitude.onStateChange = OnGrowStateChange;

        btn_appearance = FindInChild<Button>("left/appearance");
        // The appearance button and the "none" placeholder both open MountView with the same
        // arguments (2, 1).
        btn_appearance.onClick = delegate(GameObject o)
        {
            MountView.Instance.OpenView(2, 1);
        };

        btn_none = FindInChild<UIWidgetContainer>("none");
        btn_none.onClick = delegate(GameObject o)
        {
            MountView.Instance.OpenView(2, 1);
        };

        equipgrid = FindInChild<UIGrid>("left/equip/Grid");

        // Item container for 100404 showing its bag count. Clicking it uses the item if any is in
        // the bag, otherwise it opens the item detail view.
        growupItem = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item/growup/background")).initContainer();
        growupItem.setGoods(100404,0,true);
        growupItem.setItemCount(GoodsMode.Instance.getGoodsCountInBag(100404), true);
        growupItem.onClick = delegate(GameObject o)
        {
            PGoods g = GoodsMode.Instance.GetPGoodsByGoodsId(100404);
            uint gNum = GoodsMode.Instance.getGoodsCountInBag(100404);
            if (gNum > 0)
            {
                // The quantity is the larger of the bag count and growNum, cast to ushort. For
                // example, with 7 in the bag and growNum 0, it uses 7.
                GoodsControl.Instance.UseGoodsMany(g.id, (ushort)Math.Max(gNum, growNum));
            }
            else
            {
                GoodsDetailView.Instance.OpenView(GoodsMode.Instance.GetPGoodsByGoodsId1(100404), false, true, false, true);
            }
        };
        growupItem.updateGoodsSprite();

        aptitudeItem = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item/aptitude/background")).initContainer();
        aptitudeItem.setGoods(100403,0,true);
        aptitudeItem.setItemCount(GoodsMode.Instance.getGoodsCountInBag(100403), true);
        aptitudeItem.onClick = delegate(GameObject o)
        {
            PGoods g = GoodsMode.Instance.GetPGoodsByGoodsId(100403);
            uint gNum = GoodsMode.Instance.getGoodsCountInBag(100403);
            if (gNum > 0)
            {
                GoodsControl.Instance.UseGoodsMany(g.id, (ushort)Math.Max(gNum, aptitudeNum));
            }
            else
            {
                GoodsDetailView.Instance.OpenView(GoodsMode.Instance.GetPGoodsByGoodsId1(100403), false, true, false, true);
            }
        };
        aptitudeItem.updateGoodsSprite();

        // Each container's parent holds a "tips" marker, toggled by UpdateGrowTips.
        go_aptitudeTips = NGUITools.FindChild(aptitudeItem.transform.parent.gameObject, "tips");
        go_growupTips = NGUITools.FindChild(growupItem.transform.parent.gameObject, "tips");

        mountjieshu = FindInChild<UILabel>("left/name/jieshu");
        spr_nameBg = FindInChild<UISprite>("left/name/jieshu/bg");
        mountName = FindInChild<UILabel>("left/name/name");

        zhanlivalue = FindInChild<UILabel>("left/zhanlisprite/zhanli");
        zhanlivalue.text = string.Empty;
        attrgrid = FindInChild<UIGrid>("new/attr/advance/attr");
        valuetext = FindInChild<UILabel>("new/attr/advance/Label");
        valuetext.text = string.Empty;
        ckb_pro = FindInChild<UIToggle>("func/ckb_pro");
        ckb_skill = FindInChild<UIToggle>("func/ckb_skill");
        // Both tab toggles share OnStateChange. It reads both values, so a change on either tab
        // refreshes both sections.
        ckb_pro.onStateChange = ckb_skill.onStateChange = OnStateChange;
        slider = FindInChild<UISlider>("new/attr/advance/zhi");
        // SliderMove is added so ZfValue can animate the bar when play is true.
        sliderMove = slider.gameObject.AddComponent<SliderMove>();
        lvl = FindInChild<UILabel>("new/attr/advance/zhi/lvl");
        txt = FindInChild<UILabel>("new/attr/advance/zhi/txt");
        up_hhhd = FindInChild<UISprite>("new/attr/advance/btn_up/tips");

        none = FindChild("new/none");
        NGUITools.FindInChild<UILabel>(none, "label").text = "骑术等级达到最高级";

        // Normal advance: request2 with the selected material and flag 0. The one-key button sends
        // flag 1, but first opens the get-item guide when the bag holds none of that material.
        FindInChild<Button>("new/attr/advance/jinjie/btn_use").onClick = delegate(GameObject o)
        {
            MountControl.Instance.request2(curItem, 0);
        };

        FindInChild<Button>("new/attr/advance/jinjie/btn_oneKey").onClick = delegate(GameObject o)
        {
            if (GoodsMode.Instance.getGoodsCountInBag(curItem) == 0)
            {
                GoodsGuideToGetView.Instance.OpenTheView(curItem);
                return;
            }
            MountControl.Instance.request2(curItem, 1);
        };

        // Break-through uses the level + 1 row's special_goods[0], where [0] is the item id and
        // [1] the required count. For example, it needs 3 and the bag has 2, so the guide opens
        // instead of sending request6.
        FindInChild<Button>("new/attr/advance/break/btn_use").onClick = delegate(GameObject o)
        {
            Proto.MountInfoMsg_68_1 mountInfo = MountMode.Instance.m_CurMountInfo;
            SysMountGrow mountData = BaseDataMgr.instance.GetDataById<SysMountGrow>(mountInfo.level + 1u);
            uint goodsCount = GoodsMode.Instance.getGoodsCountInBag((uint)mountData.special_goods[0][0]);
            if (goodsCount < mountData.special_goods[0][1])
            {
                GoodsGuideToGetView.Instance.OpenTheView((uint)mountData.special_goods[0][0]);
                return;
            }
            MountControl.Instance.request6();
        };
        attrnames = new List<UILabel>();
        attrgridattrs = new List<UILabel>();
        attrgridsprites = new List<UISprite>();
        // Each child of attrgrid supplies one name/num label pair. The child count is the number
        // of attribute rows MountAttr can fill.
        for (int i = 0; i < attrgrid.transform.childCount; i++)
        {
            Transform tr = attrgrid.transform.GetChild(i);
            attrnames.Add(NGUITools.FindInChild<UILabel>(tr.gameObject, "name"));
            UILabel lab = NGUITools.FindInChild<UILabel>(tr.gameObject, "num");
            lab.text = string.Empty;
            attrgridattrs.Add(lab);
        }
        skillGrid = FindInChild<UIGrid>("skill");
        skillItem = FindChild("skill");
        for (int i = 0; i < 3; i++)
        {
            goods[i] = FindChild("new/attr/advance/jinjie/" + i);
        }
        go_good = FindChild("new/attr/advance/break/0");

        gri_growAttr = FindInChild<UIGrid>("new/attr/grow/attr/grid");
        lab_growNum = FindInChild<UILabel>("new/attr/grow/grow/zhi/txt");
        sli_grow = FindInChild<UISlider>("new/attr/grow/grow/zhi");

        btn_grow = FindInChild<Button>("new/attr/grow/grow/btn_use");
        btn_grow.onClick = OnGrowClick;

        // The new-skill popup starts hidden. ShowGetSkill shows it, and its close button hides it.
        go_get = FindChild("getSkill");
        go_get.SetActive(false);
        FindInChild<Button>("getSkill/btn_close").onClick = delegate(GameObject o)
        {
            go_get.SetActive(false);
        };
        gri_getSkill = FindInChild<UIGrid>("getSkill/grid");

        go_tips = FindChild("tips");
        lab_skillLvl = FindInChild<UILabel>("tips/lvl");
        lab_skillNextLvl = FindInChild<UILabel>("tips/nextLvl");

        lab_skillName = FindInChild<UILabel>("tips/name");
        lab_desc = FindInChild<UILabel>("tips/tips");
        lab_nextDesc = FindInChild<UILabel>("tips/tipsNext");

        FindInChild<Button>("tips/close").onClick = delegate(GameObject o)
        {
            go_tips.SetActive(false);
        };

        icon_skillIcon = FindInChild<UISprite>("tips/icon");

        btn_buyGiftMount = FindInChild<Button>("btn_upLvlTips");
        // Closes MountView before opening the gift view with type 5.
        btn_buyGiftMount.onClick = delegate(GameObject o)
        {
            MountView.Instance.CloseView();
            NewServerLimitGiftView.Instance.OpenViewToType(5);
        };
        effectWidget = FindInChild<TweenPosition>("btn_upLvlTips/effect");
    }

    /// <summary>
    /// Runs on each open, in order: re-read the mount info, find the growth row for its level,
    /// default the selected material to slot 0, load the model only when a mount is in use, then
    /// refresh everything without animation.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        mountinfo = MountMode.Instance.m_CurMountInfo;
        curSeclectGoodsId = MountMode.Instance.m_CurMountInfo.inUse;
        mountnow = MountMode.Instance.mountDic.Find(o => o.level == mountinfo.level);
        curItem = (uint)mountnow.goods[0][0];
        // Forces slot 0 on so the highlighted slot matches curItem, which was just set from
        // goods[0][0].
        goods[0].GetComponent<UIToggle>().ForceSetValueTrue();
        if (curSeclectGoodsId != 0)
        {
            loadRoleMode();
        }
        MountNow(false, true);
        if (subType == 2)
        {
            // The skill tab is selected on a 0.05-second timer rather than immediately.
            vp_Timer.In(0.05f, delegate()
            {
                ckb_skill.value = true;
            });
        }
        // Unity's null check also treats a destroyed object as missing, so the effect is reloaded
        // if it was destroyed. The load is asynchronous, so the callback checks that lab_zhanli
        // still exists.
        if (!Effect)
        {
            AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle", delegate(GameObject obj)
            {
                if (obj != null && lab_zhanli != null)
                {
                    obj.name = "effect";
                    Effect = NGUITools.AddChild(lab_zhanli.transform.parent.gameObject, obj);
                    EffectDepth depth = NGUITools.AddMissingComponent<EffectDepth>(Effect);
                    depth.AddLayer(lab_zhanli, "NGUI", false);
                }
            }, null, true, true, Priority.defalt);
        }
        if (!Effect1)
        {
            // The button effect is parented under effectWidget with its local transform reset,
            // looped, and depth-sorted against the widget. Only after that does showEffect start
            // the show/hide cycle.
            EffectMgr.Instance.CreateUIEffect("10301", Vector3.zero, null, true, delegate(GameObject child)
            {
                if (child != null && effectWidget != null)
                {
                    child.name = "effect1";
                    Effect1 = child;
                    Effect1.transform.parent = effectWidget.transform;
                    Effect1.transform.localPosition = Vector3.zero;
                    Effect1.transform.localScale = Vector3.one;
                    Effect1.SetActive(true);
                    NGUITools.FindInChild<EffectControler>(child).SetLoop(true);
                    EffectDepth depth = NGUITools.AddMissingComponent<EffectDepth>(Effect1);
                    depth.AddLayer(effectWidget.gameObject.GetComponent<UIWidget>(), "Viewport", true);
                    showEffect();
                }
            }, false, false, false, Priority.UIObj);
        }
        // Refreshes item counts again after the refresh above.
        UpdateGoodsNum();
    }

    // 显示特效
    private void showEffect()
    {
        // Reads the cycle timing from misc row 1063: num[0][0] is the pause and num[0][1] the
        // tween duration.
        SysMiscClient msc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1063);
        effectInterval = msc.num[0][0];
        effectTime = msc.num[0][1];
        effectWidget.duration = effectTime;
        effectWidget.Begin();
        // The finish handler is added only when the list is empty, so repeated calls don't stack
        // handlers.
        if (effectWidget.onFinished.Count == 0)
        {
            EventDelegate.Add(effectWidget.onFinished, finish);
        }
    }

    /// <summary>
    /// Hides the widget when the tween ends, then after effectInterval seconds restarts it, but
    /// only if the view is still open. With both values at 2, the effect plays for 2 s, hides for 2
    /// s, and repeats.
    /// </summary>
    private void finish()
    {
        effectWidget.gameObject.SetActive(false);
        vp_Timer.In(effectInterval, delegate()
        {
            if (IsOpened)
            {
                effectWidget.Begin();
                effectWidget.gameObject.SetActive(true);
            }
        });
    }

    protected override void HandleBeforeCloseView()
    {
        // The model is disposed on every close, and HandleAfterOpenView or code 9 creates it
        // again.
        if (RoleModel != null)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
    }

    public override void RegisterUpdateHandler()
    {
        // Both models report through the same DataUpdated, which tells them apart by sender.
        MountMode.Instance.dataUpdated += DataUpdated;
        GoodsMode.Instance.dataUpdated += DataUpdated;
    }
    public override void CancelUpdateHandler()
    {
        MountMode.Instance.dataUpdated -= DataUpdated;
        GoodsMode.Instance.dataUpdated -= DataUpdated;
    }

    /// <summary>
    /// Fills the skill tip from the given skill, then looks up the next level by skillVo.next. When
    /// no such row exists, both next-level lines are blanked. The next line shows the next skill
    /// level and the riding level (next.lvl) that unlocks it.
    /// </summary>
    void UpdateSkillTips(SysSkillBaseVo skillVo)
    {
        lab_skillLvl.text = "LV." + skillVo.skill_lvl;
        lab_desc.text = skillVo.desc;
        lab_skillName.text = ColorUtils.GetEquipColor(skillVo.color, skillVo.name);
        lab_skillNextLvl = FindInChild<UILabel>("tips/nextLvl");
        icon_skillIcon.SetSkillIcon(skillVo.icon);
        SysSkillBaseVo next = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)skillVo.next);
        if (next != null)
        {
            lab_skillNextLvl.text = string.Format("LV.{0}（骑术{1}级解锁）", next.skill_lvl, next.lvl);
            lab_nextDesc.text = next.desc;
        }
        else
        {
            lab_skillNextLvl.text = string.Empty;
            lab_nextDesc.text = string.Empty;
        }
    }

    /// <summary>
    /// Dispatches by sender and code. Codes 2 and 13 re-find mountnow by the level held in
    /// mountinfo before refreshing: 2 animates the bar, while 13 skips the progress update and
    /// lists new skills. Codes 3 and 4 only request fresh info with request1, whose reply then
    /// raises another code. Code 8 refreshes counts only. Code 9 reloads the model before
    /// refreshing.
    /// </summary>
    public override void DataUpdated(object sender, int code)
    {
        if (sender == MountMode.Instance)
        {
            if (code == MountMode.Instance.UPDATE_CODE_1)
            {
                MountNow();
            }
            else if (code == MountMode.Instance.UPDATE_CODE_2)
            {
                mountnow = MountMode.Instance.mountDic.Find(o => o.level == mountinfo.level);
                UpdateGrowTips();
                MountNow(true);
            }
            else if (code == MountMode.Instance.UPDATE_CODE_13)
            {
                mountnow = MountMode.Instance.mountDic.Find(o => o.level == mountinfo.level);
                UpdateGrowTips();
                MountNow(false, false);
                ShowGetSkill();
            }
            else if (code == MountMode.Instance.UPDATE_CODE_3)
            {
                MountControl.Instance.request1();
            }
            else if (code == MountMode.Instance.UPDATE_CODE_4)
            {
                MountControl.Instance.request1();
            }
            else if (code == MountMode.Instance.UPDATE_CODE_8)//属性改变
            {
                UpdateGoodsNum();
            }
            else if (code == MountMode.Instance.UPDATE_CODE_9)
            {
                loadRoleMode();
                MountNow();
            }
        }
        else if (sender == GoodsMode.Instance)
        {
            if (code == GoodsMode.Instance.UPDATE_GOODS)
            {
                UpdateGoodsNum();
                UpdateGrowTips();
            }
        }
    }

    void UpdateGrowTips()
    {
        // The tab marker shows when either consumable check passes. Each item's own marker follows
        // only its own check.
        go_growTips.SetActive(MountMode.Instance.CheckAptitudeTips() || MountMode.Instance.CheckGrowupTips());
        go_growupTips.SetActive(MountMode.Instance.CheckGrowupTips());
        go_aptitudeTips.SetActive(MountMode.Instance.CheckAptitudeTips());
    }
    /// <summary>
    /// Ignores its argument and reads both toggles. The max-level "none" panel shows only on the
    /// property tab when there is no next level.
    /// </summary>
    private void OnStateChange(bool b)
    {
        go_pro.SetActive(ckb_pro.value);
        go_grow.SetActive(ckb_skill.value);
        advanceGo.SetActive(ckb_pro.value);
        none.SetActive(ckb_pro.value && nextMount == null);
        if (ckb_skill.value)
        {
            // Opening the skill tab forces the growup toggle on, which sets curGrowToggle through
            // OnGrowStateChange.
            tog_growup.ForceSetValueTrue();
        }
    }

    /// <summary>
    /// Refreshes the three advance slots, then the break-through item for the next level, then the
    /// counts of the two grow consumables.
    /// </summary>
    private void UpdateGoodsNum()
    {
        for (int i = 0; i < 3; i++)
        {
            SetGoods(goods[i], i);
        }

        // 升级道具
        nextMount = BaseDataMgr.instance.GetDataById<SysMountGrow>((uint)(mountnow.level + 1));
        // Rows with no special goods skip this block, leaving go_good as it was last drawn.
        if (nextMount != null && nextMount.special_goods.Length > 0)
        {
            uint goodsCount = GoodsMode.Instance.getGoodsCountInBag((uint)nextMount.special_goods[0][0]);
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)nextMount.special_goods[0][0]);
            if (goodsCount < nextMount.special_goods[0][1])
            {
                // Shows "have/need", for example "2/3". The "jia" marker shows while have is below
                // need.
                NGUITools.FindInChild<UILabel>(go_good, "num").text = ColorConst.WhiteText(goodsCount + "/" + nextMount.special_goods[0][1]);
            }
            else
            {
                NGUITools.FindInChild<UILabel>(go_good, "num").text = ColorConst.WhiteText(goodsCount + "/" + nextMount.special_goods[0][1]);
            }
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go_good, "jia"), GoodsMode.Instance.getGoodsCountInBag((uint)nextMount.special_goods[0][0]) < nextMount.special_goods[0][1]);
            NGUITools.FindInChild<UISprite>(go_good, "icon").SetItemIcon(item.icon);
            // The click handler is replaced on each refresh. It reads nextMount when clicked, not
            // when assigned.
            NGUITools.FindInChild<UIWidgetContainer>(go_good, "jia").onClick = delegate(GameObject o)
            {
                GoodsGuideToGetView.Instance.OpenTheView((uint)nextMount.special_goods[0][0]);
            };
            NGUITools.FindChild(go_good, "hhhd").SetActive(MountMode.Instance.CheckBreakIsEnough());
        }

        // 成长丹和资质丹
        uint aptitudeNum = GoodsMode.Instance.getGoodsCountInBag(100403);
        uint growupNum = GoodsMode.Instance.getGoodsCountInBag(100404);
        lab_aptitude.text = aptitudeNum.ToString();
        lab_growup.text = growupNum.ToString();
        growupItem.setItemCount(growupNum);
        growupItem.updateGoodsSprite();
        aptitudeItem.setItemCount(aptitudeNum);
        aptitudeItem.updateGoodsSprite();
    }

    /// <summary>
    /// Draws slot i for material mountnow.goods[i][0]. The "jia" marker shows only at a count of 0,
    /// and the hint marker comes from CheckMatrialIsEnouht(i).
    /// </summary>
    private void SetGoods(GameObject item, int i)
    {
        uint goodsCount = GoodsMode.Instance.getGoodsCountInBag((uint)mountnow.goods[i][0]);
        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)mountnow.goods[i][0]);
        if (goodsCount <= 0)
        {
            NGUITools.FindInChild<UILabel>(item, "num").text = ColorConst.WhiteText(goodsCount.ToString());
        }
        else
        {
            NGUITools.FindInChild<UILabel>(item, "num").text = ColorConst.WhiteText(goodsCount.ToString());
        }
        // The closures below capture this copy of the slot index.
        int index = i;
        NGUITools.SetActive(NGUITools.FindInChild<UISprite>(item, "jia"), GoodsMode.Instance.getGoodsCountInBag((uint)mountnow.goods[i][0]) == 0);
        NGUITools.FindInChild<UISprite>(item, "icon").SetItemIcon(itemVo.icon);
        NGUITools.FindChild(item, "hhhd").SetActive(MountMode.Instance.CheckMatrialIsEnouht(i));
        NGUITools.FindInChild<UIWidgetContainer>(item, "jia").onClick = delegate(GameObject o)
        {
            GoodsGuideToGetView.Instance.OpenTheView((uint)mountnow.goods[index][0]);
        };
        // Turning a slot on makes its material the current item. Any state change redraws the
        // attributes.
        NGUITools.FindInChild<UIToggle>(goods[i]).onStateChange = delegate(bool o)
        {
            if (o)
            {
                curItem = (uint)mountnow.goods[index][0];
            }
            MountAttr();
        };
    }

    /// <summary>
    /// 技能展示
    /// </summary>
    void UpdateSkill()
    {
        // Fills as many skill slots as the last mountDic entry has skills. Slots the current row
        // covers take its skills. Each remaining slot i takes skill i from the first row that has
        // at least i + 1 skills. For example, with 2 current skills and max 4, slots 2 and 3 come
        // from later rows. The current row is read from mountDic by position mountnow.level.
        SysMountGrow mountNow = MountMode.Instance.mountDic[mountnow.level];
        int max = MountMode.Instance.mountDic[MountMode.Instance.mountDic.Count - 1].skill.Length;
        List<uint> listSkill = new List<uint>();

        for (int i = 0; i < max; i++)
        {
            if (i < mountNow.skill.Length)
                listSkill.Add(mountNow.skill[i]);
            else
            {
                // Find runs right away inside this iteration, so the captured i is the current
                // slot index.
                listSkill.Add(MountMode.Instance.mountDic.Find(o => i < o.skill.Length).skill[i]);
            }
        }
        List<GameObject> obj = VoUtils.GetGameObjList(skillGrid, max);
        for (int i = 0; i < obj.Count; i++)
        {
            SysSkillBaseVo skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(listSkill[i]);
            NGUITools.FindInChild<UISprite>(obj[i], "icon").SetSkillIcon(skill.icon);
            bool hasSkill = false;
            for (int j = 0; j < mountnow.skill.Length; j++)
            {
                if (mountnow.skill[j] == skill.id)
                {
                    hasSkill = true;
                    break;
                }
            }
            // Owned skills show no level text. Skills not yet owned are grayed and show their
            // unlock level followed by "级".
            if (hasSkill)
                NGUITools.FindInChild<UILabel>(obj[i], "lvl").text = string.Empty;
            else
                NGUITools.FindInChild<UILabel>(obj[i], "lvl").text = skill.lvl + "级";

            NGUITools.FindInChild<UISprite>(obj[i], "icon").IsGray = !hasSkill;

            // Each icon opens the tip for its own skill, captured per iteration.
            NGUITools.FindInChild<UIWidgetContainer>(obj[i]).onClick = delegate(GameObject o)
            {
                go_tips.SetActive(true);
                UpdateSkillTips(skill);
            };
        }
    }

    /// <summary>
    /// local method   custom
    /// </summary>
    private void MountNow(bool play = false, bool updateProgress = true)
    {
        mountinfo = MountMode.Instance.m_CurMountInfo;
        btn_buyGiftMount.SetActive(!NewServerActivityMode.Instance.IsBuyedWithGiftType(5)
            && LoginMode.Instance.serverOpenedDay <= 7 && mountinfo.level < 7);
        go_break.SetActive(mountinfo.breakThrough == 1);
        nextMount = BaseDataMgr.instance.GetDataById<SysMountGrow>((uint)(mountnow.level + 1));
        go_jinjie.SetActive(mountinfo.breakThrough == 0 && nextMount != null);
        none.SetActive(nextMount == null);
        // Runs before MountAttr and the rest so the parsed item attributes are current.
        shuju();
        MountAttr();
        foreach (UISprite sprite in attrgridsprites)
        {
            NGUITools.SetActive(sprite, false);
        }
        jinjiechenggong = mountinfo.level;
        UpdateSkill();

        // Code 13 passes false here, leaving the bar and lastLevel untouched.
        if (updateProgress)
        {
            ZfValue(play);
        }
        UpdateMountInfo();
        UpdateGrowAttr();
        UpdateGrowTips();
    }

    /// <summary>
    /// Parses the attr string of the item named in aptitude_max[0] into a 2D int array, and that of
    /// item 100404 into a 1D array.
    /// </summary>
    private void shuju()
    {
        SysItemVo zizhiInfo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)mountnow.aptitude_max[0]);
        goodszizhiindex = StringUtils.GetArrayStringToInt2(zizhiInfo.attr);
        SysItemVo growthInfo = BaseDataMgr.instance.GetDataById<SysItemVo>(100404);
        goodsgrowindex = StringUtils.GetArrayStringToInt(growthInfo.attr);

    }

    /// <summary>
    /// With no mount in use, it clears the name, hides the icon and shows the "none" button.
    /// Otherwise it finds the mountList entry whose id equals inUse and loads its SysMount row.
    /// </summary>
    private void UpdateMountInfo()
    {
        if (mountinfo.inUse == 0)
        {
            NGUITools.SetActive(btn_appearance.FindInChild<UISprite>("icon"), false);
            mountjieshu.text = string.Empty;
            mountName.text = string.Empty;
            NGUITools.SetActive(spr_nameBg, false);
            btn_none.SetActive(true);
            return;
        }
        btn_none.SetActive(false);
        NGUITools.SetActive(spr_nameBg, true);
        mountVo = BaseDataMgr.instance.GetDataById<SysMount>(mountinfo.mountList.Find(o => o.mountId == mountinfo.inUse).mountId);
        btn_appearance.FindInChild<UISprite>("icon").SetItemIcon(mountVo.icon);
        // The name must contain '·', because both halves are read: the first goes to mountjieshu
        // and the second to mountName.
        string[] arr = mountVo.name.Split('·');
        mountjieshu.text = arr[0];
        mountName.text = arr[1];
        // The name background sprite is the first value PetLogic returns for the mount's quality.
        spr_nameBg.spriteName = PetLogic.GetColorAndType(mountVo.qlty)[0];
    }

    /// <summary>
    /// 幻兽属性
    /// </summary>
    private void MountAttr()
    {
        MountAttrDic.Clear();
        Dictionary<PropertyConst, int> MountHunshou = MountMode.AllAttr();
        List<PKeyValue> notenoughAttr = new List<PKeyValue>();
        int row = 0;
        foreach (var item in MountHunshou)
        {
            PKeyValue pkv = new PKeyValue();
            pkv.key = (uint)item.Key;
            pkv.val = (uint)item.Value;
            notenoughAttr.Add(pkv);
            row++;
        }
        List<PKeyValue> addAttr = new List<PKeyValue>();
        nextMount = BaseDataMgr.instance.GetDataById<SysMountGrow>((uint)(mountnow.level + 1));
        if (nextMount != null)
        {
            for (int i = 0; i < nextMount.attribute.Length; i++)
            {
                PKeyValue pv = new PKeyValue();
                pv.key = nextMount.attribute[i][0];
                if (i < mountnow.attribute.Length && pv.key == mountnow.attribute[i][0])
                {
                    pv.val = nextMount.attribute[i][1] - mountnow.attribute[i][1];
                }
                else
                {
                    pv.val = nextMount.attribute[i][1];
                }
                addAttr.Add(pv);
            }
        }
        row = 0;
        for (int i = 0; i < notenoughAttr.Count; i++)
        {
            if (i >= notenoughAttr.Count)
            {
                break;
            }

            bool isExist = false;

            // NGUI color tags: the value is drawn in [402d27] and the gain in [00cc2d] in
            // parentheses. Percent-type attributes are formatted through VoUtils.GetAttr.
            attrnames[row].text = PlayerConst.getPropertyNameById((PropertyConst)notenoughAttr[i].key) + "：";
            {
                for (int j = 0; j < addAttr.Count; j++)
                {
                    if (addAttr[j].key == notenoughAttr[i].key)
                    {
                        // xxx[00cc2d](+xxx)
                        if (VoUtils.IsPercent((PropertyConst)notenoughAttr[i].key))
                        {
                            attrgridattrs[row].text = "[402d27]" + VoUtils.GetAttr(notenoughAttr[i].val) + "[00cc2d](+" + VoUtils.GetAttr(addAttr[j].val) + ")";
                        }
                        else
                        {
                            attrgridattrs[row].text = "[402d27]" + notenoughAttr[i].val.ToString() + "[00cc2d](+" + addAttr[j].val + ")";
                        }
                        isExist = true;
                        row++;
                        break;
                    }
                }
            }
            if (isExist) continue;

            if (VoUtils.IsPercent((PropertyConst)notenoughAttr[i].key))
            {
                attrgridattrs[row].text = "[402d27]" + VoUtils.GetAttr(notenoughAttr[i].val);
            }
            else
            {
                attrgridattrs[row].text = "[402d27]" + notenoughAttr[i].val.ToString();
            }
            row++;
        }
        // Attributes that appear only at the next level are shown as 0 plus their gain, as long as
        // rows remain.
        for (int j = 0; j < addAttr.Count && row < attrnames.Count; j++)
        {
            //显示下一级新增属性
            if (!notenoughAttr.Exists(o => o.key == addAttr[j].key))
            {
                attrnames[row].text = PlayerConst.getPropertyNameById((PropertyConst)addAttr[j].key) + "：";
                attrgridattrs[row].text = "[402d27]" + 0 + "[00cc2d](+" + addAttr[j].val + ")";
                row++;
            }
        }
        // Rows past the last filled one get their name label cleared.
        for (int i = 0; i < notenoughAttr.Count || i < attrnames.Count; i++)
        {
            if (i >= row)
            {
                attrnames[i].text = string.Empty;
            }
        }
        UpdatePowerInfo();
    }

    /// <summary>
    /// Sets the bar to exp over the next row's required exp, for example 30/120 giving 0.25 and the
    /// text "30/120". The float cast keeps the division from truncating to 0.
    /// </summary>
    private void ZfValue(bool play)
    {
        SysMountGrow mountData = BaseDataMgr.instance.GetDataById<SysMountGrow>((uint)(mountnow.level + 1));
        if (mountData != null)
        {
            float ftx = (float)mountinfo.exp / mountData.exp;
            if (play)
            {
                // Laps animated equal the levels gained since the last call, capped at 10. For
                // example, going from level 3 to 5 plays 2.
                int playTxtCount = Math.Min(mountnow.level - lastLevel, 10);
                sliderMove.SetSlider(ftx, playTxtCount, 0.5f, txt);
            }
            else
            {
                slider.value = ftx;
            }

            lvl.text = mountnow.name;
            txt.text = mountinfo.exp + "/" + mountData.exp;
        }
        else
        {
            lvl.text = mountnow.name;
            txt.text = string.Empty;
            if (play)
            {
                sliderMove.SetSlider(1, 0, 0.5f);
            }
            else
            {
                slider.value = 1;
            }
        }
        // Updated after drawing so the next animated call measures from this level.
        lastLevel = mountnow.level;
        UpdateGoodsNum();
    }

    #region Custom Modle
    /// <summary>
    /// 加载人物模型
    /// </summary>
    private void loadRoleMode()
    {
        if (RoleModel != null)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
        modelContainer.transform.localPosition = new Vector3(0, -330, 0);
        RoleModel = DisplayCreater.CreatMount((mountinfo.mountList.Find(o => o.mountId == mountinfo.inUse).mountId), LoadRoleCallBack);
        RoleModel.AddToUINode(modelContainer.transform, new Vector3(0, 0, 0), 150, 130, -1, modelSpin, 345);
        UpdateMountInfo();
    }

    private void LoadRoleCallBack(BaseDisplay display)
    {
        // Model loading is asynchronous, so the callback does nothing once the view's object is
        // gone.
        if (this.gameObject == null)
        {
            return;
        }
        // Moves the loaded model onto the "Mode" layer.
        NGUITools.SetLayer(display.gameObject, LayerMask.NameToLayer("Mode"));
    }

    public void destoryModel()
    {
        if (RoleModel != null)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
    }

    #endregion

    public override void CloseView()
    {
        // Guarded because attrgridsprites is created in Init.
        if (attrgridsprites != null)
        {
            foreach (UISprite sprite in attrgridsprites)
            {
                NGUITools.SetActive(sprite, false);
            }
        }
        base.CloseView();
    }

    public override void Clear()
    {
        // Disposes the model before the base class clears the view.
        destoryModel();
        base.Clear();
    }

    void OnaptitudeClick(GameObject obj)
    {
        ZizhitipsView.Instance.OpenView(mountnow.aptitude_max, MountMode.Instance.m_CurMountInfo.talent, AdvancetipsView.Tipstype.Mount);

    }

    void OngrowupClick(GameObject obj)
    {
        // Sends the tips view item 100404, the max growth from MountMode, and the current grow
        // value.
        int[] arr = new int[3] { 100404, MountMode.Instance.GetMaxCZ(), (int)MountMode.Instance.m_CurMountInfo.grow };
        GrowuptipsView.Instance.OpenView(arr, mountnow.aptitude_max[0], AdvancetipsView.Tipstype.Mount);
    }

    #region 成长UI

    /// <summary>
    /// Acts only when a toggle turns on. UIToggle.current is the toggle raising this event, which
    /// is stored as the active grow toggle.
    /// </summary>
    private void OnGrowStateChange(bool b)
    {
        if (b)
        {
            curGrowToggle = UIToggle.current;
            UpdateGrowAttr();
        }
    }

    /// <summary>
    /// One row per attribute key from GetItemSAttr, showing the base value and a gain. The gain is
    /// pkv[0] when the aptitude toggle is active, otherwise pkv[1]. This includes the case where no
    /// toggle has been recorded yet.
    /// </summary>
    private void UpdateGrowAttr()
    {
        Dictionary<int, ItemSAttr> dict = MountMode.Instance.GetItemSAttr();
        List<GameObject> listGo = VoUtils.GetGameObjList(gri_growAttr, dict.Count);
        int i = 0;
        foreach (int key in dict.Keys)
        {
            NGUITools.FindInChild<UILabel>(listGo[i], "item").text = PlayerConst.getPropertyNameById((PropertyConst)key);
            NGUITools.FindInChild<UILabel>(listGo[i], "basenum").text = VoUtils.GetAttr(dict[key].value, (ulong)key);
            if (curGrowToggle == tog_aptitude)
            {
                NGUITools.FindInChild<UILabel>(listGo[i], "addnum").text = "+" + VoUtils.GetAttr(dict[key].pkv[0].val, (ulong)key);
            }
            else
            {
                NGUITools.FindInChild<UILabel>(listGo[i], "addnum").text = "+" + VoUtils.GetAttr(dict[key].pkv[1].val, (ulong)key);
            }
            i++;
        }
        lab_aptitude.text = GoodsMode.Instance.getGoodsCountInBag(100403).ToString();
        lab_growup.text = GoodsMode.Instance.getGoodsCountInBag(100404).ToString();
        UpdatePowerInfo();
    }

    /// <summary>
    /// Picks item 100403 or 100404 from the active toggle. If neither toggle is active, itemId
    /// stays 0. With items in the bag it uses the larger of the bag count and the stored quantity,
    /// otherwise it opens the get-item guide.
    /// </summary>
    private void OnGrowClick(GameObject go)
    {
        uint itemId = 0;
        uint num = 0;
        if (curGrowToggle == tog_aptitude)
        {
            itemId = 100403;
            num = aptitudeNum;
        }
        else if (curGrowToggle == tog_growup)
        {
            itemId = 100404;
            num = growNum;
        }

        PGoods goods = GoodsMode.Instance.GetPGoodsByGoodsId(itemId);
        uint goodsNum = GoodsMode.Instance.getGoodsCountInBag(itemId);
        if (goodsNum > 0)
        {
            GoodsControl.Instance.UseGoodsMany(goods.id, (ushort)Math.Max(goodsNum, num));
        }
        else
        {
            GoodsGuideToGetView.Instance.OpenTheView(itemId);
        }
    }
    #endregion
}
