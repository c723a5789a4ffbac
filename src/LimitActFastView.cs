/*
 * Shows a small panel listing the model's limited-time activities, one row per entry, plus a
 * preview of the next function still locked by level or server-open day. Each row is a
 * LimitActItem that ticks once per second of real time and calls the model's TriggerUpdate when
 * its open state flips or its countdown reaches zero. The model then raises UPDATE, which
 * DataUpdated turns into Show(false), rebinding every row from the list. Rows and award icons are
 * pooled children of their grids: reused by index, cloned from templates when there are too few,
 * and hidden when surplus. A player level-up reruns ShowNextFuncOpen, whose chosen entry feeds the
 * tips panel.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.Experience;
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using com.game.module.login;
using com.game.module.SystemData;
using com.game.vo;
using Com.Game.Module.Role;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class LimitActFastView : BaseView<LimitActFastView>
{
    /// <summary>
    /// Per-row behaviour added to each cloned row. state caches whether the activity was in state 1
    /// at the last bind, so ShowCD can detect a change.
    /// </summary>
    class LimitActItem : MonoBehaviour
    {
        UISprite sp_icon;
        UILabel lab_cd;
        UILabel lab_name;
        GameObject flag;
        SysCrontabActivity cfg;

        float timer;

        bool state;
        void Awake()
        {
            sp_icon = NGUITools.FindInChild<UISprite>(gameObject, "sp_icon");
            lab_cd = NGUITools.FindInChild<UILabel>(gameObject, "lab_cd");
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            flag = NGUITools.FindChild(gameObject, "flag");

            transform.GetComponent<Button>().onClick = OnBtnClick;
        }

        /// <summary>
        /// Closes this panel before opening the experience view on the limit-task page for this
        /// row's key.
        /// </summary>
        void OnBtnClick(GameObject go)
        {
            Singleton<LimitActFastView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD, ExperienceView.SubViewType.LimitTask, cfg.key);
        }

        public void SetData(SysCrontabActivity cfg)
        {
            this.cfg = cfg;

            sp_icon.SetCommon(cfg.icon);
            lab_name.text = cfg.name;
            state = ExperienceMode.GetActivityState(cfg.key) == 1;
            flag.SetActive_EX(state);

            // Starting the timer here delays the first ShowCD by a second, so a row not in state 1
            // keeps an empty label until then.
            timer = Time.realtimeSinceStartup;
            int cd = Singleton<ExperienceMode>.Instance.GetActivityRemainTimeInt((int)cfg.key);
            if (!state || cd == 0)
            {
                lab_cd.text = string.Empty;
                return;
            }
            lab_cd.text = string.Format("剩余:{0}", com.game.utils.TimeUtil.GetTimeStr(cd));
        }

        void Update()
        {
            // realtimeSinceStartup ignores timeScale, so the countdown keeps ticking while game
            // time is slowed or paused.
            if (Time.realtimeSinceStartup - timer >= 1f)
            {
                timer = Time.realtimeSinceStartup;
                ShowCD();
            }
        }
        void ShowCD()
        {
            // If the row was bound as not open, or its remaining time reached zero, it asks the
            // model to republish instead of drawing. The resulting Show(false) calls SetData again
            // with fresh values.
            if (ExperienceMode.GetActivityState(cfg.key) == 1)
            {
                int cd = Singleton<ExperienceMode>.Instance.GetActivityRemainTimeInt((int)cfg.key);
                if (!state || cd == 0)
                {
                    state = true;
                    Singleton<LimitActFastModel>.Instance.TriggerUpdate();
                    return;
                }
                lab_cd.text = string.Format("剩余:{0}", com.game.utils.TimeUtil.GetTimeStr(cd));
            }
            else
            {
                // Seconds until the begin time, clamped at zero. A row bound as open that is now
                // closed, or a countdown at zero, triggers a refresh; otherwise the label shows
                // the time until opening.
                int cd = (int)Singleton<ExperienceMode>.Instance.GetLimitActBeginTime(cfg.key) - ServerTime.Instance.Timestamp;
                if (cd < 0)
                {
                    cd = 0;
                }
                if (state || cd == 0)
                {
                    state = false;
                    Singleton<LimitActFastModel>.Instance.TriggerUpdate();
                    return;
                }
                lab_cd.text = string.Format("{0}后开启", com.game.utils.TimeUtil.GetTimeStr(cd));
            }
        }
    }



    private UIWidget wid_;
    Button btn_exit;
    private GameObject _FuncTips;
    UILabel lab_func_tip_name;
    private Button btn_close_tips;
    private UILabel lab_func_tips_desc;
    private GameObject go_func_tips_award;
    private UILabel lab_func_tips_award;
    private GameObject temp_tip_item;
    private UIScrollView sv_func_tips;
    private UIGrid grid_func_tips;
    Button btn_all;
    private GameObject temp_;
    private UIScrollView sv_;
    private UIGrid grid_;
    private GameObject go_FuncOpen;
    Button btn_funcOpen;
    UILabel lab_func_tiitle;
    UILabel lab_func_desc;
    UISprite sp_funcIcon;
    UILabel lab_func_name;

    public override string url
    {
        get
        {
            return "UI/Experience/LimitActFastView.assetbundle";
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NONE;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    protected override void Init()
    {
        base.Init();
        
        // These paths must match the hierarchy of the prefab loaded from url.
        wid_ = FindInChild<UIWidget>("R/root/bg");
        btn_exit = FindInChild<Button>("btn_exit");
        _FuncTips = FindChild("go_FuncTips");
        lab_func_tip_name = FindInChild<UILabel>("go_FuncTips/lab_func_tip_name");
        btn_close_tips = FindInChild<Button>("go_FuncTips/btn_close_tips");
        lab_func_tips_desc = FindInChild<UILabel>("go_FuncTips/lab_func_tips_desc");
        go_func_tips_award = FindChild("go_FuncTips/go_func_tips_award");
        lab_func_tips_award = FindInChild<UILabel>("go_FuncTips/go_func_tips_award/lab_func_tips_award");
        temp_tip_item = FindChild("go_FuncTips/go_func_tips_award/temp_tip_item");
        sv_func_tips = FindInChild<UIScrollView>("go_FuncTips/go_func_tips_award/list/sv_func_tips");
        grid_func_tips = FindInChild<UIGrid>("go_FuncTips/go_func_tips_award/list/sv_func_tips/grid_func_tips");
        btn_all = FindInChild<Button>("R/root/btn_all");
        temp_ = FindChild("R/root/temp_");
        sv_ = FindInChild<UIScrollView>("R/root/list/sv_");
        grid_ = FindInChild<UIGrid>("R/root/list/sv_/grid_");
        go_FuncOpen = FindChild("R/root/go_FuncOpen");
        btn_funcOpen = FindInChild<Button>("R/root/go_FuncOpen/btn_funcOpen");
        lab_func_tiitle = FindInChild<UILabel>("R/root/go_FuncOpen/lab_func_tiitle");
        lab_func_desc = FindInChild<UILabel>("R/root/go_FuncOpen/lab_func_desc");
        sp_funcIcon = FindInChild<UISprite>("R/root/go_FuncOpen/root/sp_funcIcon");
        lab_func_name = FindInChild<UILabel>("R/root/go_FuncOpen/lab_func_name");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        
        btn_exit.onClick = OnClickClose;
        btn_all.onClick = OnGoAllBtnClick;
        btn_close_tips.onClick = OnFuncCloseBtnClick;
        btn_funcOpen.onClick = OnFuncBtnClick;
        
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        
        lab_func_tips_award.text = "[303030]活动产出:";
        
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // The tips panel starts hidden, and Show() with its default argument resets the scroll
        // view on each open.
        _FuncTips.SetActive_EX(false);
        Show();
        ShowNextFuncOpen();
    }

    protected override void HandleBeforeCloseView()
    {
        go_FuncOpen.SetActive_EX(false);
        _FuncTips.SetActive_EX(false);
        // Cleared on close; ShowNextFuncOpen sets it again on the next open.
        curFunc = null;
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // Both subscriptions are removed in CancelUpdateHandler with the same handler.
        Singleton<LimitActFastModel>.Instance.dataUpdated += DataUpdated;
        Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
    }
    #region Mono

    public override void CancelUpdateHandler()
    {
        Singleton<LimitActFastModel>.Instance.dataUpdated -= DataUpdated;
        Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
        base.CancelUpdateHandler();
    }
    #endregion

    #region data

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Only UPDATE from the model redraws; Update_key and Update_click are not handled here.
        // Show(false) keeps the scroll position.
        if (sender == Singleton<LimitActFastModel>.Instance)
        {
            if (code == LimitActFastModel.UPDATE)
            {
                Show(false);
            }
        }
        else if (sender == Singleton<RoleMode>.Instance)
        {
            if (code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO)
            {
                ShowNextFuncOpen();
            }
        }
    }
    #endregion

    void OnGoAllBtnClick(GameObject go)
    {
        CloseView();
        Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD, ExperienceView.SubViewType.LimitTask, 0);
    }

    /// <summary>
    /// Binds the model's list to grid rows in list order. An empty list closes the panel instead.
    /// </summary>
    void Show(bool restSV = true)
    {
        sv_.enabled = true;
        if (restSV)
        {
            sv_._Reset_(Vector3.zero);
        }

        int index = 0;
        List<SysCrontabActivity> list = Singleton<LimitActFastModel>.Instance.OpeningActList;
        if (list != null && list.Count > 0)
        {
            foreach (SysCrontabActivity e in list)
            {
                Transform item;
                // Children are reused by position. A new row is cloned from temp_ and given a
                // LimitActItem; a reused child lacking that component is shown but not bound.
                if (index < grid_.transform.childCount)
                {
                    item = grid_.transform.GetChild(index);
                    item.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject it = GameObject.Instantiate(temp_);
                    item = it.transform;
                    UtilsHelper.AddChild(grid_.transform, item);
                    it.AddComponent<LimitActItem>();
                }
                index++;
                LimitActItem quickView = item.GetComponent<LimitActItem>();
                if (quickView != null)
                {
                    quickView.SetData(e);
                }
            }
        }
        else
        {
            CloseView();
            return;
        }
        // Hides surplus rows from the last child down to the first unused index, so a shorter list
        // leaves no stale rows visible.
        for (int i = grid_.transform.childCount - 1; index <= i; i--)
        {
            grid_.transform.GetChild(i).gameObject.SetActive_EX(false);
        }

        grid_.Reposition();
        // With fewer than three rows, scrolling and the Container node are off and the background
        // shrinks to fit. For example, with a cell height of 72 and two rows it becomes 72*2+66 =
        // 210, and btn_all sits 177 below the background's position. Three or more rows use a
        // fixed height of 333 and a scrolling list.
        sv_.enabled = index >= 3;
        FindChild("R/root/list/Container").SetActive_EX(index >= 3);
        if (index < 3)
        {
            wid_.height = (int)(grid_.cellHeight * index + 66);
            btn_all.transform.localPosition = wid_.transform.localPosition + Vector3.down * (index * grid_.cellHeight + 33);
        }
        else
        {
            wid_.height = 333;
            btn_all.transform.localPosition = Vector3.down * 72 * 1.5f;

        }
    }
    /// <summary>
    /// Set only by ShowNextFuncOpen and read by OnFuncBtnClick without a null check. go_FuncOpen,
    /// which holds that button, is shown only while curFunc is set.
    /// </summary>
    SysFunctionOpen curFunc;
    void OnFuncCloseBtnClick(GameObject go)
    { 
        _FuncTips.SetActive_EX(false);
    }
    /// <summary>
    /// Fills the tips panel for curFunc: its description, its name, and one pooled award icon per
    /// id in tips_item.
    /// </summary>
    void OnFuncBtnClick(GameObject go)
    {
        _FuncTips.SetActive_EX(true);

        lab_func_tips_desc.text = "[303030]活动描述:[702203]" + curFunc.tips_desc;
        lab_func_tip_name.text = curFunc.function_name;

        sv_func_tips._Reset_(Vector3.zero);

        int index = 0;
        if (curFunc.tips_item != null)
        {
            foreach (uint item in curFunc.tips_item)
            {
                Transform itemg;
                if (index < grid_func_tips.transform.childCount)
                {
                    itemg = grid_func_tips.transform.GetChild(index);
                    itemg.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject it = GameObject.Instantiate(temp_tip_item);
                    itemg = it.transform;
                    UtilsHelper.AddChild(grid_func_tips.transform, itemg);

                }
                index++;
                // AddMissingComponent keeps the existing container on a recycled child, so the
                // calls below rebind it each time. Icons show at 0.7 scale with the count label
                // blanked.
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(itemg.gameObject);
                container.initContainer();
                container.setGoods(item, 0, true);
                container.SetBind(0);
                container.updateGoodsSprite();
                container.setTipsActive(true);

                container.labelNumber.text = string.Empty;

                container.transform.localScale = Vector3.one * 0.7f;
            }
        }
        for (int i = grid_func_tips.transform.childCount - 1; index <= i; i--)
        {
            grid_func_tips.transform.GetChild(i).gameObject.SetActive_EX(false);
        }

        grid_func_tips.Reposition();
    }

    /// <summary>
    /// Walks function-open entries in the data manager's order and previews the first whose
    /// guide-limit row (same id) needs a higher level than the player's or more days than the
    /// server has been open. Entries without such a row are skipped. For example, at level 30 on
    /// server day 5, an entry needing level 20 and day 3 is skipped, but one needing level 35 is
    /// picked.
    /// </summary>
    void ShowNextFuncOpen()
    {
        bool find = false;
        curFunc = null;
        List<SysFunctionOpen> openList = BaseDataMgr.instance.GetDataListByType<SysFunctionOpen>();
        if (openList != null)
        {
            foreach (SysFunctionOpen item in openList)
            {
                SysGuideLimitVo config = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)item.id);
                if (config != null)
                {
                    if (config.lvl > MeVo.instance.Level || config.day > Singleton<LoginMode>.Instance.serverOpenedDay)
                    {
                        curFunc = item;
                        find = true;
                        go_FuncOpen.SetActive_EX(true);
                        lab_func_name.text = "[702203]" + item.function_name;
                        lab_func_desc.text = "[303030]" + item.desc;
                        sp_funcIcon.SetCommon(config.show_icon);
                        break;
                    }
                }
            }
        }
        // When every entry is already unlocked, both panels are hidden and curFunc stays null.
        if (!find)
        {
            go_FuncOpen.SetActive_EX(false);
            _FuncTips.SetActive_EX(false);
        }
    }
}
