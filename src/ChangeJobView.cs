/*
 * Previews the player's next job tier: a rotatable model with the next tier's look, its skills
 * with per-skill selection, and the tier's attribute bonuses and combat score. Before the first
 * change only, it also shows a wing tab and an equipment tab. Init caches the widgets, AfterInit
 * wires the buttons and points all three tab toggles at one handler, and HandleAfterOpenView
 * resets the tab badges, sets up the action button and builds the model and skill list. The wing
 * and equipment tabs fill their content lazily when first selected. Picking a wing swaps the wing
 * on the model created in InitRoleModel, so that model has to exist first.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Role;
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Blood;
using com.u3d.bases.display.character;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ChangeJobView : BaseView<ChangeJobView>
{
    /// <summary>
    /// The model built by InitRoleModel; UpdateSelectWingInfo calls ChangeWing on it.
    /// </summary>
    private RoleDisplay display;
    private RenderTexture rt;
    /// <summary>
    /// Wrappers around the skill grid rows, rebuilt by InitSkills and walked by
    /// ChangeSkillsSelectState.
    /// </summary>
    List<ChangeJobSkillItem> skillItems = new List<ChangeJobSkillItem>();
    ChangeJobSkillItem curSkillItem;

    List<ItemContainer> equips = new List<ItemContainer>();
    /// <summary>
    /// Filled once by InitWings; while it is non-empty, later tab selections skip the rebuild.
    /// </summary>
    List<ChangeJobWing> wings = new List<ChangeJobWing>();

    private Button btn_close;
    private Button btn_go;
    private SpinWithMouse swm_model;
    private UILabel lab_tips;
    private UIGrid grid_togs;
    private UIToggle tog_roleSkill;
    private UIToggle tog_wing;
    private GameObject go_yyhhhd;
    private UIToggle tog_xm;
    private GameObject go_xmhhhd;
    private GameObject go_rightTitleBg;
    private GameObject go_skillUI;
    private UILabel lab_jobName;
    private Button btn_play;
    private UIGrid grid_skills;
    private UILabel lab_skillName;
    private UILabel lab_skillDesc;
    private UILabel lab_score;
    private UIGrid grid_skillAttr;
    private GameObject go_wingUI;
    private UILabel lab_wingName;
    private UILabel lab_wingTitle;
    private UIGrid grid_wingAttr;
    private GameObject go_wings;
    private GameObject go_xmUI;
    private GameObject go_equips;
    /// <summary>
    /// The coroutine that is stopped on a play click, a skill change, the skill tab losing
    /// selection and on close; each of these checks it for null first.
    /// </summary>
    private com.game.module.test.CoroutineTask ienumerator;

    #region override function

    public override string url
    {
        get
        {
            return "UI/ChangeJob/ChangeJobView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.HighLayer;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NORMAL;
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
            return true;
        }
    }

    public override int panelID
    {
        get
        {
            return 0x1d0;
        }
    }

    protected override void Init()
    {
        base.Init();
        this.btn_close = base.FindInChild<Button>("btn_close");
        this.btn_go = base.FindInChild<Button>("left/btn_go");
        this.swm_model = base.FindInChild<SpinWithMouse>("left/swm_model");
        this.lab_tips = base.FindInChild<UILabel>("left/lab_tips");
        this.grid_togs = base.FindInChild<UIGrid>("left/grid_togs");
        this.tog_roleSkill = base.FindInChild<UIToggle>("left/grid_togs/tog_roleSkill");
        this.tog_wing = base.FindInChild<UIToggle>("left/grid_togs/tog_wing");
        this.go_yyhhhd = base.FindChild("left/grid_togs/tog_wing/go_yyhhhd");
        this.tog_xm = base.FindInChild<UIToggle>("left/grid_togs/tog_xm");
        this.go_xmhhhd = base.FindChild("left/grid_togs/tog_xm/go_xmhhhd");
        this.go_rightTitleBg = base.FindChild("right/go_rightTitleBg");
        this.go_skillUI = base.FindChild("right/go_skillUI");
        this.lab_jobName = base.FindInChild<UILabel>("right/go_skillUI/lab_jobName");
        this.btn_play = base.FindInChild<Button>("right/go_skillUI/btn_play");
        ModelEffectManager.ReloadShader(base.FindChild("right/go_skillUI/vp_videoPlayer/Quad"));
        this.grid_skills = base.FindInChild<UIGrid>("right/go_skillUI/grid_skills");
        this.lab_skillName = base.FindInChild<UILabel>("right/go_skillUI/lab_skillName");
        this.lab_skillDesc = base.FindInChild<UILabel>("right/go_skillUI/lab_skillDesc");
        this.lab_score = base.FindInChild<UILabel>("right/go_skillUI/lab_score");
        this.grid_skillAttr = base.FindInChild<UIGrid>("right/go_skillUI/grid_skillAttr");
        this.go_wingUI = base.FindChild("right/go_wingUI");
        this.lab_wingName = base.FindInChild<UILabel>("right/go_wingUI/titlebg/lab_wingName");
        this.lab_wingTitle = base.FindInChild<UILabel>("right/go_wingUI/title/lab_wingTitle");
        this.grid_wingAttr = base.FindInChild<UIGrid>("right/go_wingUI/attr/grid_wingAttr");
        this.go_wings = base.FindChild("right/go_wingUI/go_wings");
        this.go_xmUI = base.FindChild("right/go_xmUI");
        this.go_equips = base.FindChild("right/go_xmUI/go_equips");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        this.btn_go.onClick = new UIWidgetContainer.VoidDelegate(this.OnChangeJobClick);
        this.btn_close.onClick = new UIWidgetContainer.VoidDelegate(this.OnClickClose);
        // The play button only stops whatever coroutine ienumerator holds.
        this.btn_play.onClick = delegate (GameObject o)
        {
            if (this.ienumerator != null)
            {
                CoroutineManager.StopCoroutine(this.ienumerator);
            }
        };
        this.SetTogState();
    }

    /// <summary>
    /// The wing and equipment tabs are visible only while _changJobLevel is 0. All three tabs share
    /// OnTogStateChange, which tells them apart by UIToggle.current.
    /// </summary>
    void SetTogState()
    {
        tog_xm.SetActive(MeVo.instance._changJobLevel == 0);
        tog_wing.SetActive(MeVo.instance._changJobLevel == 0);
        tog_xm.onStateChange = tog_wing.onStateChange = tog_roleSkill.onStateChange
            = new UIToggle.OnStateChange(OnTogStateChange);
    }

    /// <summary>
    /// Gives each child of go_equips an ItemContainer showing item miscData.num[0][i] with count 1,
    /// taken from misc row 1015. The row's num[0] must have at least as many entries as there are
    /// children, and the build is skipped while equips holds entries.
    /// </summary>
    void InitEquipList()
    {
        if (equips.Count == 0)
        {
            var miscData = BaseDataMgr.instance.GetDataById<SysMiscClient>(1015);
            for (int i = 0; i < go_equips.transform.childCount; i++)
            {
                var item = go_equips.transform.GetChild(i).gameObject.AddMissingComponent<ItemContainer>().initContainer();
                item.SetItem(miscData.num[0][i], 1);
            }
        }
    }

    /// <summary>
    /// On selection, shows the chosen tab's panel and hides the other two; the wing and equipment
    /// tabs also build their content and hide their badge objects. On deselection only the skill
    /// tab reacts, by stopping the coroutine.
    /// </summary>
    private void OnTogStateChange(bool state)
    {
        if (state)
        {
            if (UIToggle.current == tog_roleSkill)
            {
                go_skillUI.SetActive(true);
                go_wingUI.SetActive(false);
                go_xmUI.SetActive(false);
                btn_play.SetActive(true);
                go_rightTitleBg.SetActive(true);
            }
            else if (UIToggle.current == tog_wing)
            {
                go_skillUI.SetActive(false);
                go_wingUI.SetActive(true);
                go_xmUI.SetActive(false);
                go_rightTitleBg.SetActive(true);
                InitWings();
                go_yyhhhd.SetActive(false);
            }
            else if (UIToggle.current == tog_xm)
            {
                go_skillUI.SetActive(false);
                go_wingUI.SetActive(false);
                go_xmUI.SetActive(true);
                go_rightTitleBg.SetActive(false);
                InitEquipList();
                go_xmhhhd.SetActive(false);
            }
        }
        else
        {
            if (UIToggle.current == tog_roleSkill)
            {
                if (ienumerator != null)
                {
                    CoroutineManager.StopCoroutine(this.ienumerator);
                }
            }
        }
    }

    /// <summary>
    /// Finds the SysJob row for the next tier (lvl = _changJobLevel + 1) of the player's job, which
    /// must exist. If that row's lvl is above the player's Level, a level error is shown.
    /// Otherwise, a player at tier 0 requests the level break, and a later-tier player whose
    /// BloodMode level is below the row's blood is sent to RoleView.OpenProView(3, 1) while this
    /// view closes.
    /// </summary>
    private void OnChangeJobClick(GameObject go)
    {
        SysJob result = BaseDataMgr.instance.GetDataListByType<SysJob>().Find(
            o => o.job == MeVo.instance.job && o.lvl == MeVo.instance._changJobLevel + 1L);
        if (result.lvl > MeVo.instance.Level)
        {
            ErrorCodeManager.ShowError("人物等级不足！");
        }
        else if (MeVo.instance._changJobLevel == 0L)
        {
            Singleton<global::ChangeJobTaskControl>.Instance.RequestLevelBreak();
        }
        else
        {
            if (result.blood > Singleton<BloodMode>.Instance.CurLevel)
            {
                Singleton<Com.Game.Module.Role.RoleView>.Instance.OpenProView(3, 1);
                this.CloseView();
            }
        }
    }

    protected override void HandleAfterOpenView()
    {
        // The badges are turned back on at every open; selecting their tab hides them again.
        go_yyhhhd.SetActive(true);
        go_xmhhhd.SetActive(true);
        base.HandleAfterOpenView();
        this.InitBtnState();
        this.InitRoleInfo();
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        // Stops the coroutine so it does not keep running once the view closes.
        if (ienumerator != null)
        {
            CoroutineManager.StopCoroutine(this.ienumerator);
        }
    }

    public override void Destroy()
    {
        // The RenderTexture is released and cleared before base.Destroy, so a second call finds it
        // null.
        if (this.rt != null)
        {
            this.rt.Release();
            this.rt = null;
        }

        base.Destroy();
    }
    #endregion


    /// <summary>
    /// GetGameObjList sizes the attribute grid to one row per entry, using its first child as the
    /// template. Each row shows the name, five spaces and the value.
    /// </summary>
    void UpdateWingInfo(ChangeJobWing wing)
    {
        var dic = PlayerConst.GetDicByAttr(wing.WingVo.attribute);
        var items = grid_wingAttr.GetGameObjList(grid_wingAttr.transform.GetChild(0).gameObject, dic.Count);
        int index = 0;
        foreach (var item in dic)
        {
            items[index].GetComponent<UILabel>().text = item.Key + "     " + item.Value;
            ++index;
        }
    }

    void InitRoleInfo()
    {
        // The title, model and skills all come from the next tier, _changJobLevel + 1.
        this.lab_jobName.text = PlayerConst.GetJobName(MeVo.instance.job, MeVo.instance._changJobLevel + 1u);
        InitRoleModel();
        InitSkills();
    }

    /// <summary>
    /// Builds a PlayerVo with the next tier's look. sex is 1-based, so sex 2 reads element 1 of the
    /// row's model, Hairstyle, weapon and head arrays. The display is mounted under swm_model on
    /// the Viewport layer so swm_model can rotate it.
    /// </summary>
    void InitRoleModel()
    {
        PlayerVo tempVo = new PlayerVo();
        SysJob sysJob = BaseDataMgr.instance.GetDataListByType<SysJob>().Find((SysJob g) => g.lvl == MeVo.instance._changJobLevel + 1L && g.job == MeVo.instance.job);
        int newSexIndex = MeVo.instance.sex - 1;
        tempVo.ModelID = sysJob.model[newSexIndex].ToString();
        var hair = sysJob.Hairstyle[newSexIndex];
        tempVo.HairId = hair;
        uint weaponId = sysJob.weapon[newSexIndex];
        tempVo.WeaponId = weaponId;
        tempVo.job = MeVo.instance.job;
        var head = sysJob.head[newSexIndex];
        tempVo.HeadId = head;
        tempVo.sex = MeVo.instance.sex;

        display = DisplayCreater.CreatePlayer(tempVo, 0, sysJob.model[newSexIndex], false);

        display.AddToUINode(this.swm_model.transform, new Vector3(-121, -152, -41), 200f, 125, LayerMask.NameToLayer("Viewport"),
            this.swm_model, 345, 0);
    }

    void Updated()
    {
    }

    /// <summary>
    /// GetBtnState picks either the go button or the tip label for display. The tip always gets
    /// GetButtonName's text, and the button label gets it only when the button is shown.
    /// </summary>
    private void InitBtnState()
    {
        //是否可以显示按钮
        bool btn_state = Singleton<ChangeJobTaskModel>.Instance.GetBtnState();
        btn_go.SetActive(btn_state);
        NGUITools.SetActive(lab_tips, !btn_state);
        //显示提示文字
        lab_tips.text = Singleton<ChangeJobTaskModel>.Instance.GetButtonName();
        if (btn_state) btn_go.label.text = Singleton<ChangeJobTaskModel>.Instance.GetButtonName();
    }

    /// <summary>
    /// Rebuilds the rows for the next tier: the skill grid is sized to skill_show.Length, the
    /// attribute rows are filled in dictionary order, and the score comes from
    /// GetFightPointByKeyValue. Each skill_show[i] is paired with movie[i], so movie must be at
    /// least as long. At the end, the first item's handlList is invoked with that item, so its
    /// handler runs once without a click.
    /// </summary>
    void InitSkills()
    {
        skillItems.Clear();
        SysJob recordVo = BaseDataMgr.instance.GetDataListByType<SysJob>().Find(
            g => g.lvl == MeVo.instance._changJobLevel + 1L && g.job == MeVo.instance.job);

        var items = grid_skills.GetGameObjList(grid_skills.transform.GetChild(0).gameObject, recordVo.skill_show.Length);
        var pkList = PlayerConst.GetPKeyValueBySysVo(recordVo.attribute);
        uint totalScore = PlayerConst.GetFightPointByKeyValue(pkList);
        lab_score.text = totalScore.ToString();
        Dictionary<string, string> attrDic = PlayerConst.GetAttrByPKeyValue(pkList);
        var attrItems = grid_skillAttr.GetGameObjList(grid_skillAttr.transform.GetChild(0).gameObject, attrDic.Count);
        var tempIndex = 0;
        foreach (var item in attrDic)
        {
            attrItems[tempIndex].GetComponent<UILabel>().text = item.Key + "   " + item.Value;
            ++tempIndex;
        }
        grid_skillAttr.Reposition();
        for (int i = 0; i < recordVo.skill_show.Length; i++)
        {
            var s = new ChangeJobSkillItem(items[i]);
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(recordVo.skill_show[i]);
            s.InitData(skillVo, recordVo.movie[i].ToString());
            this.skillItems.Add(s);
        }

        if (skillItems.Count > 0)
        {
            skillItems[0].handlList.Invoke(skillItems[0]);
        }
    }

    /// <summary>
    /// Compares by reference, so only the item passed in is marked selected.
    /// </summary>
    void ChangeSkillsSelectState(ChangeJobSkillItem item)
    {
        for (int i = 0; i < skillItems.Count; i++)
        {
            skillItems[i].ChangeSelectState(item == skillItems[i]);
        }
    }

    /// <summary>
    /// Stores the item as curSkillItem, shows its name and description, resets the play button and
    /// coroutine, then updates the selection marks.
    /// </summary>
    public void UpdateSelectSkill(ChangeJobSkillItem item)
    {
        curSkillItem = item;
        lab_skillDesc.text = item.SkillVo.desc;
        lab_skillName.text = item.SkillVo.name;
        UpdateSkillVideo(item);
        ChangeSkillsSelectState(item);
    }

    /// <summary>
    /// Hides the play button and stops any running coroutine each time the selected skill changes.
    /// </summary>
    void UpdateSkillVideo(ChangeJobSkillItem item)
    {
        ExtendUtils.SetActive_EX(this.btn_play.gameObject, false);
        if (this.ienumerator != null)
        {
            CoroutineManager.StopCoroutine(this.ienumerator);
        }
    }

    #region 转生符设置


    /// <summary>
    /// Built once. Each child of go_wings is wrapped in a ChangeJobWing filled with the SysWingVo
    /// for num[0][i] of misc row 1014. The child at index 1, the second wing rather than the first,
    /// has its handlList invoked as it is created.
    /// </summary>
    void InitWings()
    {
        if (wings.Count == 0)
        {
            var miscData = BaseDataMgr.instance.GetDataById<SysMiscClient>(1014);
            for (int i = 0; i < go_wings.transform.childCount; i++)
            {
                var item = new ChangeJobWing(go_wings.transform.GetChild(i).gameObject);
                item.SetData(BaseDataMgr.instance.GetDataById<SysWingVo>
                    (miscData.num[0][i]));
                wings.Add(item);
                if (i == 1)
                    item.handlList.Invoke(item);
            }
        }
    }

    /// <summary>
    /// Needs display from InitRoleModel. It swaps the wing on the model, shows the wing name and
    /// attributes, and then updates the highlight.
    /// </summary>
    public void UpdateSelectWingInfo(ChangeJobWing wing)
    {
        display.ChangeWing(wing.WingVo.id);
        lab_wingName.text = wing.WingVo.name;
        UpdateWingInfo(wing);
        UpdateSelectWingState(wing.Index);
    }

    /// <summary>
    /// Matches on each wing's Index property rather than its list position.
    /// </summary>
    void UpdateSelectWingState(uint index)
    {
        for (int i = 0; i < wings.Count; i++)
        {
            wings[i].ChangeState(wings[i].Index == index);
        }
    }
    #endregion

}
