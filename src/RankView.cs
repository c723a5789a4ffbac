/*
 * Shows a leaderboard window with five board tabs, four job filters, a scrolling list of entries
 * and a 3D model of the selected entry's character. A tab and a job combine into a board id, which
 * is either served from RankModel's cache or requested through RankControl. When RankModel reports
 * code 255 the list is redrawn by Show. While each item is filled it can take or give back the
 * shared selection mark, and the first item selects itself, which loads that entry's model after a
 * short delay behind a swap effect. Closing resets the selection, disposes the model and effects,
 * and clears RankModel's board data.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.module.effect;
using Assets.Scripts.com.game.module.effect;
using com.game.vo;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using Com.Game.Module.Chat;

public class RankView : BaseView<RankView>
{
    /// <summary>
    /// Each value is multiplied by 100 in GetTypeId, so changing a value changes the board ids used
    /// for cache checks and requests.
    /// </summary>
    public enum RankType
    {
        FightV = 1,
        Lv = 2,
        Wing = 3,
        Mount = 4,
        Pet = 5
    }

    public override string url
    {
        get { return "UI/TopList/RankView.assetbundle"; }
    }

    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.NORMAL; }
    }

    public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

    public override bool isDestroy
    {
        get { return true; }
    }
    public override bool IsHideMainView
    {
        get { return true; }
    }
    

    //顶部按钮
    private Button btn_close;
    //排行榜按钮
    private GameObject go_rankBtns;
    private Button btn_rank_fightV;
    private Button btn_rank_lv;
    private Button btn_rank_wing;
    private Button btn_rank_mount;
    private Button btn_rank_pet;
    //职业按钮
    private GameObject go_jobBtns;
    private Button btn_job_0;
    private Button btn_job_1;
    private Button btn_job_2;
    private Button btn_job_3;
    private Button workShipBtn;

    /// <summary>
    /// Label text and outline colours for the selected job button and for the others;
    /// DisposeLangText starts every button unselected, and OnJobTypeBtnClick recolours all of them
    /// on each click.
    /// </summary>
    private Color32 job_sele = new Color32(255, 232, 143, 255);
    private Color32 job_sele_eff = new Color32(122, 38, 12, 255);
    private Color32 job_unSele = new Color32(209, 205, 177, 255);
    private Color32 job_unSele_eff = new Color32(60, 40, 33, 255);
    //menuMark
    private GameObject go_markRoot;
    /// <summary>
    /// Shared marker objects that move under whichever tab button, job button or list item is
    /// selected; HandleBeforeCloseView puts all three back under go_markRoot.
    /// </summary>
    private GameObject go_rankMark;
    private GameObject go_jobMark;
    private GameObject go_rankBtnMark;
    

    public override bool IsShowMoney
    {
        get
        {
            return true;
        }
    }

    //模特信息面板
    private GameObject go_roleInfo;
    private UITexture tex_roleBg;    
    private UILabel lab_rank_num;    
    private GameObject go_modelPos;
    private UIWidget wid_rank_title;        

    
    //排行榜面板
    private GameObject go_rankInfo;
    private GameObject go_selfInfo;
    private UILabel lab_self_rank;
    //scoreView
    private GameObject temp_rank;
    private UIScrollView sv_;
    private UIGrid grid_;

    private SpinWithMouse spin_;


    //当前选中
    private RankType curRankType = RankType.FightV;
    /// <summary>
    /// curRankType (above) and curSelectJob follow the latest tab and job clicks and build the
    /// board id; curSelectIndex is the selected list index, with -1 for none, and is compared
    /// against item names.
    /// </summary>
    private byte curSelectJob = 0;
    private int curSelectIndex = -1;
    /// <summary>
    /// Stays true until HandleAfterOpenView finishes, so the clicks it simulates do not each
    /// trigger a request.
    /// </summary>
    private bool frist = true;
    /// <summary>
    /// What Show last drew, as opposed to what was last clicked; UpdateWorkShipBtn checks these, so
    /// the button follows the list on screen while a new board is still pending.
    /// </summary>
    private RankType curType;
    private byte curJob;


    /// <summary>
    /// Display of the last selected entry that had data, kept so that CMessageModel code 250 can
    /// rebuild the model.
    /// </summary>
    private PCustomDataType.PRoleDisplay cacheData;
    private bool autoSelect;

    /// <summary>
    /// The widget paths must match the prefab loaded from url. Only the worship button is wired
    /// here; AfterInit wires the others.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        btn_close = this.FindInChild<Button>("btn_close");
        go_rankBtns = FindChild("go_rankBtns");
        btn_rank_fightV = this.FindInChild<Button>("go_rankBtns/btn_rank_fightV");
        btn_rank_lv = this.FindInChild<Button>("go_rankBtns/btn_rank_lv");
        btn_rank_wing = this.FindInChild<Button>("go_rankBtns/btn_rank_wing");
        btn_rank_mount = this.FindInChild<Button>("go_rankBtns/btn_rank_mount");
        btn_rank_pet = this.FindInChild<Button>("go_rankBtns/btn_rank_pet");


        go_jobBtns = FindChild("go_jobBtns");
        btn_job_0 = this.FindInChild<Button>("go_jobBtns/btn_job_0");
        btn_job_1 = this.FindInChild<Button>("go_jobBtns/btn_job_1");
        btn_job_2 = this.FindInChild<Button>("go_jobBtns/btn_job_2");
        btn_job_3 = this.FindInChild<Button>("go_jobBtns/btn_job_3");

        go_markRoot = FindChild("go_markRoot");
        go_rankMark = FindChild("go_markRoot/go_rankMark");
        go_jobMark = FindChild("go_markRoot/go_jobMark");
        go_rankBtnMark = FindChild("go_markRoot/go_rankBtnMark");

        go_roleInfo = FindChild("go_roleInfo");        
        workShipBtn = NGUITools.FindInChild<Button>(go_roleInfo, "btn");
        workShipBtn.onClick = OnWorkShip;
        tex_roleBg = this.FindInChild<UITexture>("go_roleInfo/tex_roleBg");
        lab_rank_num = this.FindInChild<UILabel>("go_roleInfo/lab_rank_num");
        go_modelPos = FindChild("go_roleInfo/go_modelPos");
        wid_rank_title = this.FindInChild<UIWidget>("go_roleInfo/sp_rank_title");

        go_rankInfo = FindChild("go_rankInfo");
        go_selfInfo = FindChild("go_rankInfo/go_selfInfo");        
        lab_self_rank = this.FindInChild<UILabel>("go_rankInfo/go_selfInfo/lab_self_rank");
        temp_rank = FindChild("go_rankInfo/temp_rank");
        sv_ = this.FindInChild<UIScrollView>("go_rankInfo/list/sv_");
        grid_ = this.FindInChild<UIGrid>("go_rankInfo/list/sv_/grid_");
        spin_ = tex_roleBg.GetComponent<SpinWithMouse>();
    }

    private void OnWorkShip(GameObject o)
    {
        Singleton<RankControl>.Instance.DoRankWorkShip();
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        btn_close.onClick = OnClickClose;
        btn_rank_fightV.onClick = OnFightVRankBtnClick;
        btn_rank_lv.onClick = OnLvRankBtnClick;
        btn_rank_wing.onClick = OnWingRankBtnClick;
        btn_rank_mount.onClick = OnMountRankBtnClick;
        btn_rank_pet.onClick = OnPetRankBtnClick;
        btn_job_0.onClick = btn_job_1.onClick = btn_job_2.onClick = btn_job_3.onClick = OnJobTypeBtnClick;
    }

    /// <summary>
    /// Button 0 is the all-jobs filter, job 0 in the board id; buttons 1 to 3 take the names of
    /// jobs 1 to 3. Every child of go_jobBtns is then given the unselected colours, so each child
    /// needs a UILabel.
    /// </summary>
    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        btn_job_0.label.text = "全部";
        btn_job_1.label.text = VoUtils.GetJobName(1);
        btn_job_2.label.text = VoUtils.GetJobName(2);
        btn_job_3.label.text = VoUtils.GetJobName(3); 
        foreach (Transform tr in go_jobBtns.transform)
        {
            UILabel lab = tr.GetComponentInChildren<UILabel>();
            lab.color = job_unSele;
            lab.effectColor = job_unSele_eff;
        }
    }


    /// <summary>
    /// Only records the tab. Call it before the view opens, because HandleAfterOpenView reads the
    /// value and HandleBeforeCloseView resets it to FightV.
    /// </summary>
    public void OpenView(RankType type)
    {
        this.curRankType = type;
    }


    /// <summary>
    /// The tab click and the job-0 click run while frist is still true, so they only move marks,
    /// set curRankType and curSelectJob, and recolour labels. Clearing frist afterwards lets the
    /// single RequestRankData below fetch the combined board once.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        LoadFightVEffect();

        AutoClickFrist();

        OnJobTypeBtnClick(btn_job_0.gameObject);
        frist = false;

        RequestRankData(GetTypeId());
    }

    /// <summary>
    /// Clicks the button that matches curRankType, so its mark and state match the requested tab; a
    /// value outside the enum clicks nothing.
    /// </summary>
    private void AutoClickFrist()
    {
        switch (curRankType)
        {
            case RankType.FightV:
                OnFightVRankBtnClick(btn_rank_fightV.gameObject);
                break;
            case RankType.Lv:
                OnLvRankBtnClick(btn_rank_lv.gameObject);
                break;
            case RankType.Mount:
                OnMountRankBtnClick(btn_rank_mount.gameObject);
                break;
            case RankType.Pet:
                OnPetRankBtnClick(btn_rank_pet.gameObject);
                break;
            case RankType.Wing:
                OnWingRankBtnClick(btn_rank_wing.gameObject);
                break;
        }
    }

    /// <summary>
    /// Resets to FightV, job 0 and no selected item, so the next opening starts from the first tab
    /// unless OpenView is called first, and clears RankModel's board data. The marks go back under
    /// go_markRoot before the base close runs.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        curRankType = RankType.FightV;
        DestroyModel();
        DestroyFightEffect();
        DestroyChangeEffect();
        cacheData = null;
        frist = true;
        curSelectJob = 0;
        curSelectIndex = -1;
        Singleton<RankModel>.Instance.ClearRankDic();

        //menuMark
        UtilsHelper.AddChild(go_markRoot.transform, go_rankBtnMark.transform, false);
        UtilsHelper.AddChild(go_markRoot.transform, go_jobMark.transform, false);
        UtilsHelper.AddChild(go_markRoot.transform, go_rankMark.transform, false);
        
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<RankModel>.Instance.dataUpdated += DataUpdated;
        Singleton<CMessageModel>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<RankModel>.Instance.dataUpdated -= DataUpdated;
        Singleton<CMessageModel>.Instance.dataUpdated -= DataUpdated;
        base.CancelUpdateHandler();
    }

    /// <summary>
    /// RankModel code 255 redraws the list for the clicked tab and job, and code 1 refreshes only
    /// the worship button. CMessageModel code 255 disposes the model, and code 250 rebuilds it from
    /// cacheData, which stays null until an entry with data has been selected.
    /// </summary>
    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (sender == Singleton<RankModel>.Instance)
        {
            if (code == 255)
            {
                Show(curRankType, curSelectJob);
            }
            else if (code == 1)
            {
                UpdateWorkShipBtn();
            }
        }
        else if (sender == Singleton<CMessageModel>.Instance)
        {
            if (code == 255)
            {
                DestroyModel();
            }
            else if (code == 250 && cacheData != null)
            {
                ShowModelInfo(cacheData);
            }
        }
    }

    private ushort GetTypeId()
    {
        // Board id = 30000 + tab × 100 + job. Example: Wing (3) with job 2 gives 30000 + 300 + 2 =
        // 30302; FightV with job 0 gives 30100.
        return (ushort)(30000 + (int)curRankType * 100 + curSelectJob);
    }

    /// <summary>
    /// With cached data the list is drawn at once; otherwise the request is sent, and the list is
    /// drawn later when RankModel reports code 255.
    /// </summary>
    private void RequestRankData(int id)
    {
        if (Singleton<RankModel>.Instance.HasData((ushort)id))
        {
            Show(curRankType, curSelectJob);
        }
        else
        {
            Singleton<RankControl>.Instance.Request_20_1((ushort)id);
        }
    }


    /// <summary>
    /// Each tab handler moves the tab mark and switches curRankType. Once opening has finished, it
    /// also loads that tab for the current job filter.
    /// </summary>
    private void OnFightVRankBtnClick(GameObject go)
    {
        UtilsHelper.AddChild(go.transform, go_rankBtnMark.transform, true);
        curRankType = RankType.FightV;
        if (!frist)
        {
            RequestRankData(GetTypeId());
        }
    }

    private void OnLvRankBtnClick(GameObject go)
    {
        UtilsHelper.AddChild(go.transform, go_rankBtnMark.transform, true);
        curRankType = RankType.Lv;
        if (!frist)
        {
            RequestRankData(GetTypeId());
        }
    }

    private void OnWingRankBtnClick(GameObject go)
    {
        UtilsHelper.AddChild(go.transform, go_rankBtnMark.transform, true);
        curRankType = RankType.Wing;
        if (!frist)
        {
            RequestRankData(GetTypeId());
        }
    }

    private void OnMountRankBtnClick(GameObject go)
    {
        UtilsHelper.AddChild(go.transform, go_rankBtnMark.transform, true);
        curRankType = RankType.Mount;
        if (!frist)
        {
            RequestRankData(GetTypeId());
        }
    }

    private void OnPetRankBtnClick(GameObject go)
    {
        UtilsHelper.AddChild(go.transform, go_rankBtnMark.transform, true);
        curRankType = RankType.Pet;
        if (!frist)
        {
            RequestRankData(GetTypeId());
        }
    }


    //职业按钮
    private void OnJobTypeBtnClick(GameObject go)
    {
        UtilsHelper.AddChild(go.transform, go_jobMark.transform, true);
        foreach (Transform tr in go_jobBtns.transform)
        {
            UILabel lab = tr.GetComponentInChildren<UILabel>();

            if (tr.gameObject == go)
            {
                lab.color = job_sele;
                lab.effectColor = job_sele_eff;
            }
            else
            {
                lab.color = job_unSele;
                lab.effectColor = job_unSele_eff;
            }
        }

        // The job comes from the button name: "btn_job_2" becomes "2" and then 2. If the name does
        // not parse, curSelectJob stays unchanged and nothing is requested, though the colours and
        // the mark have already moved.
        byte value = 0;
        if (byte.TryParse(go.name.Replace("btn_job_",string.Empty), out value))
        {
            curSelectJob = value;
            if (!frist)
            {
                RequestRankData(GetTypeId());
            }
        }
    }


    //item点击事件
    private void OnRankItemClick(GameObject go)
    {
        UtilsHelper.AddChild(go.transform, go_rankMark.transform, true,Vector3.one,Vector3.down * go.GetComponent<UIWidget>().height * 0.5f);

        int value = 0;
        // Item names hold their list index. Clicking the item that is already selected skips the
        // reload; otherwise the entry's first display is cached and shown, and an entry without
        // data disposes the current model.
        if (int.TryParse(go.name, out value) && curSelectIndex != value)
        {
            curSelectIndex = value;
            PCustomDataType.PRank data = Singleton<RankModel>.Instance.GetRankData(GetTypeId(), curSelectIndex);
            if (data != null)
            {
                cacheData = data.display[0];
                ShowModelInfo(data.display[0]);
            }
            else
            {
                DestroyModel();
            }
        }

        // Runs on every click, repeated ones included, because the button depends on the selected
        // index.
        UpdateWorkShipBtn();
    }

     

    //设置Btn状态
    private void UpdateWorkShipBtn()
    {
        // Visible only on the all-jobs FightV board with the first entry selected. Its clickable
        // state and its background both follow RankModel.ShowTips.
        if (curType == RankType.FightV && curJob == 0 && curSelectIndex == 0)
        {
            workShipBtn.SetActive(true);
            workShipBtn.isEnabled = Singleton<RankModel>.Instance.ShowTips;
            NGUITools.SetActive(workShipBtn.background, Singleton<RankModel>.Instance.ShowTips);
        }
        else
        {
            workShipBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Updates the own-rank label, where position 0 shows the not-ranked text. Setting
    /// curSelectIndex to -1 lets the auto click on index 0 pass OnRankItemClick's change check and
    /// reload the model. Passing false for restSV keeps the scroll position. The loader creates
    /// GetRankMaxNum items and calls OnItemShowInView for each one.
    /// </summary>
    private void Show(RankType type ,byte job,bool restSV = true)
    {
        this.curType = type;
        this.curJob = job;
        int myPos = Singleton<RankModel>.Instance.GetMyPos(GetTypeId());
        lab_self_rank.text = myPos == 0 ? "未入榜" : string.Format("我的排名:{0}", myPos);
        curSelectIndex = -1;

        //清零
        autoSelect = true;
        if (restSV)
        {
            sv_._Reset_();
        }

        grid_.gameObject.BuildGFLoader(temp_rank, Singleton<RankModel>.Instance.GetRankMaxNum(GetTypeId()), onItemCreateHander: OnItemShowInView, onCompleteHandler: OnCreateOver).Boot(false);
    }

    /// <summary>
    /// index is the entry the item shows now. With repositon true, the item gets its drag and click
    /// handlers and the grid is repositioned; other calls only refresh content, so one item object
    /// can show different indexes over time.
    /// </summary>
    private void OnItemShowInView(GameObject go, int index, int fristIndex, bool repositon)
    {
        if (repositon)
        {            
            NGUITools.AddMissingComponent<UIDragScrollView>(NGUITools.FindInChild<Button>(go, "sp_icon").gameObject);
            go.GetComponent<Button>().onClick = OnRankItemClick;
            // Selects the entry first if it is not already selected. For anyone other than the
            // local player it then asks ChatMode for that player's role info. The index is read
            // from go.name at click time, so it follows the item's current entry.
            NGUITools.FindInChild<Button>(go, "sp_icon").onClick = (o) =>
                {
                    int value = 0;
                    if (int.TryParse(go.name, out value))
                    {
                        if (curSelectIndex != value)
                        {
                            OnRankItemClick(go);
                        }

                        var data = Singleton<RankModel>.Instance.GetRankData(GetTypeId(), value);
                        if (data != null && data.userid != MeVo.instance.Id)
                        {
                            Singleton<ChatMode>.Instance.requestChatRoleInfo(data.userid, 2);
                        }
                    }
                };
            grid_.Reposition();
        }

        // The click handlers and the mark check below find the entry through this name.
        go.name = index.ToString();
        // The item that shows the selected entry takes the mark. An item still holding the mark
        // from an entry it showed earlier sends the mark back to go_markRoot.
        if (curSelectIndex.ToString() == go.name)
        {
            UtilsHelper.AddChild(go.transform, go_rankMark.transform, true, Vector3.one, Vector3.down * go.GetComponent<UIWidget>().height * 0.5f);
        }
        else if (NGUITools.FindChild(go, "go_rankMark"))
        {
            UtilsHelper.AddChild(go_markRoot.transform, go_rankMark.transform, false);
        }

        PCustomDataType.PRank data1 = Singleton<RankModel>.Instance.GetRankData(GetTypeId(), index);
        if (data1 != null)
        {
            go.SetActive_EX(true);
            // Places 1 to 3 load a medal texture whose name ends in the place and blank the number
            // label; lower places clear the texture and show the number.
            if (data1.pos <= 3)
            {
                NGUITools.FindInChild<UITextureLoader>(go, "tex_").Load("UI/TopList/texture/pm_d" + data1.pos, null);
                NGUITools.FindInChild<UILabel>(go, "lab_rank").text = string.Empty;
            }
            else
            {
                NGUITools.FindInChild<UITexture>(go, "tex_").mainTexture = null;
                NGUITools.FindInChild<UILabel>(go, "lab_rank").text = data1.pos.ToString();
            }

            NGUITools.FindInChild<UISprite>(go, "sp_icon").SetHeadIcon(data1.display[0].customIcon, data1.display[0].job, data1.display[0].sex);
            NGUITools.FindInChild<UILabel>(go, "lab_name").text = data1.name;
            UILabel lab_value = NGUITools.FindInChild<UILabel>(go, "lab_value");
            // data[0] holds the board value; the wing board also uses data[1], so 5 and 3 are
            // shown as 5阶3星.
            switch (curRankType)
            {
                case RankType.FightV:
                    lab_value.text = string.Format("[e9c984]战力:[-]{0}", data1.data[0]);
                    break;
                case RankType.Lv:
                    lab_value.text = string.Format("[e9c984]等级:[-]{0}", data1.data[0]);
                    break;
                case RankType.Wing:
                    lab_value.text = string.Format("[e9c984]羽翼阶数:[-]{0}阶{1}星", data1.data[0], data1.data[1]);
                    break;
                case RankType.Mount:
                    lab_value.text = string.Format("[e9c984]骑术等级:[-]{0}级", data1.data[0]);
                    break;
                case RankType.Pet:
                    lab_value.text = string.Format("[e9c984]宠物战力:[-]{0}", data1.data[0]);
                    break;
                default:
                    break;
            }
        }
        else
        {
            go.SetActive_EX(false);
        }

        //自动选中一位                
        if (autoSelect && index == 0)
        {
            autoSelect = false;
            OnRankItemClick(go);
        }
    }

    private void OnCreateOver()
    {

    }


    /// <summary>
    /// changeEffect is the swap effect played over the model on each selection; display is the
    /// character model attached to go_modelPos.
    /// </summary>
    private GameObject changeEffect;
    private RoleDisplay display;

    private void DestroyChangeEffect()
    {
        if (changeEffect != null)
        {
            GameObject.Destroy(changeEffect);
        }
        changeEffect = null;
    }

    /// <summary>
    /// The first call loads the effect asynchronously. Later calls hide it and show it again on a
    /// zero-delay timer, with its depth layer added again. The load callback keeps the object only
    /// while the view is open, and destroys it if an earlier load has already set changeEffect.
    /// </summary>
    private void ShowChangeEffect()
    {
        if (changeEffect == null)
        {
            EffectMgr.Instance.CreateUIEffect("10485", Vector3.zero, null, false,
                    (GameObject obj) =>
                    {
                        if (obj != null && IsOpened)
                        {
                            if (changeEffect != null)
                            {
                                GameObject.DestroyImmediate(obj);//取消
                                return;
                            }
                            
                            obj.name = "effect";
                            changeEffect = obj;
                            UtilsHelper.AddChild(go_modelPos.transform, obj.transform, true);
                            changeEffect.transform.localPosition = Vector3.up * 200;
                            EffectDepth ed = changeEffect.AddMissingComponent<EffectDepth>();
                            ed.AddLayer(tex_roleBg, "NGUI", true, 1, false);                            
                        }
                    }, false, false, false, Priority.UIObj);
        }
        else
        {
            changeEffect.SetActive(false);
            vp_Timer.In(0f, () =>
                {
                    if (changeEffect != null)
                    {
                        EffectDepth ed = changeEffect.AddMissingComponent<EffectDepth>();
                        ed.AddLayer(tex_roleBg, "NGUI", true, 1, true);
                        changeEffect.SetActive(true);
                    }
                });
        }
    }

    private void DestroyModel()
    {
        if (display != null)
        {
            display.Dispose();
        }
        display = null;
    }

    /// <summary>
    /// Shows the fight point at once, then disposes the old model and plays the swap effect. The
    /// new model is built after 0.5 s if the effect already exists, or after 1 s while it is still
    /// loading. A model that arrives after the view has closed is disposed; one that arrives while
    /// another is attached, as after quick clicks, replaces it and disposes it.
    /// </summary>
    private void ShowModelInfo(PCustomDataType.PRoleDisplay disp)
    {
        lab_rank_num.text = disp.fightPoint.ToString();
        DestroyModel();
        ShowChangeEffect();
        vp_Timer.In((changeEffect != null) ? 0.5f : 1f, () =>
            {
                PlayerVo vo = new PlayerVo();
                vo.job = disp.job;
                vo.sex = disp.sex;                
                vo.WeaponId = disp.weapon;
                vo.fashionId = disp.fashion;
                vo.WingId = disp.wing;
                vo.HeadId = disp.head;
                vo.HatId = disp.hat;
                vo.HairId = disp.hair;
                vo.GlassesId = disp.glasses;
                vo.FacepieceId = disp.mouth;

                DisplayCreater.CreatePlayer(vo, false, (BaseDisplay role) =>
                    {
                        if (role != null)
                        {
                            if (IsOpened)
                            {
                                if (display != null)
                                {
                                    display.Dispose();
                                }
                                display = role as RoleDisplay;
                                role.AddToUINode(go_modelPos.transform, Vector3.zero, 180, 125, -1, spin_);
                            }
                            else
                            {
                                role.Dispose();
                            }
                        }
                    });
            });
    }


    private GameObject effectGo;

    //战力特效
    private void DestroyFightEffect()
    {
        if (effectGo != null)
        {
            GameObject.Destroy(effectGo);
        }
        effectGo = null;
    }

    /// <summary>
    /// Skipped while effectGo exists; a result that arrives after the view has closed is destroyed.
    /// The effect sits at (40, 5) under the rank title and is layered against tex_roleBg like the
    /// swap effect.
    /// </summary>
    private void LoadFightVEffect()
    {
        if (effectGo == null)
        {
            EffectMgr.Instance.CreateUIEffect("10457", Vector3.zero, null, true,
                (GameObject obj) =>
                {
                    if (obj != null)
                    {
                        if (IsOpened)
                        {                            
                            obj.name = "effect";
                            effectGo = obj;                            
                            UtilsHelper.AddChild(wid_rank_title.gameObject.transform, effectGo.transform, true);
                            effectGo.transform.localPosition = new Vector3(40, 5, 0);
                            EffectDepth ed = effectGo.AddMissingComponent<EffectDepth>();
                            ed.AddLayer(tex_roleBg, "NGUI", true, 1, false);
                        }
                        else
                            UnityEngine.Object.Destroy(obj);
                    }
                }, false, false, false, Priority.UIObj);
        }
    }
}
