/*
 * Drives a tabbed activity window: three left-hand toggles switch between the liveness activity
 * page, a find-back sub-view and a stronger sub-view. On the activity page, two top toggles fill
 * one shared grid with either limited-time or daily activity entries. Callers store openViewType,
 * openSubPageId and openSubPageParam through OpenView or OpenSubView, and HandleAfterOpenView
 * turns them into toggle changes whose handlers rebuild the content. A row of liveness reward
 * slots is built from SysLivenessVo rows, each getting icon, tip, glow effect and click handler
 * from the current liveness value and ExperienceMode.RewardInfo. Events from ExperienceMode,
 * OffHookMode and DailyDungeonMode refresh red dots, slots and the open list.
 */
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.Guide;
using com.game.module.test;
using com.game.module.Tips;
using com.game.module.effect;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Week;
using Com.Game.Module.OffHook;
using Com.Game.Module.GoodsLimitsShop;
using com.game.utils;
using com.game.vo;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marked for XLua hotfix injection with the stateless flag, so its methods can be patched from
/// Lua.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ExperienceView : BaseView<ExperienceView>
{
    /// <summary>
    /// Cleared when the limited list is rebuilt; entries are not added to it in this class.
    /// </summary>
    public List<ExperienceItem> items;
    private UIScrollView _itemsScrollview;

    private GameObject prefab;
    public UIToggle togRCHD;
    public UIToggle togQuickSweep;
    public UIToggle togStronger;
    private UIGrid grid;
    private int allLivenessNum;
    private UISlider slider;
    private UILabel labActive;
    private GameObject none;
    private GameObject tips1;

    private UIScrollView scrollView;
    private UIScrollBar scrollBar;

    /// <summary>
    /// Declared but not read or written by the methods here.
    /// </summary>
    private float scrollBarValue;
    private GameObject goActivitys;
    private UILabel labelTitle;

    /// <summary>
    /// Liveness thresholds (each row's unikey) in table order, refilled by RetSetLivenessReward and
    /// read by GetSliderValue to map liveness onto the slider.
    /// </summary>
    private List<uint> vigorList = new List<uint>();
    private List<UIToggle> toggles;
    /// <summary>
    /// One-based position of the entry matching openSubPageParam in the current list, or -1 when
    /// none matched; values above 4 trigger a scroll to that entry.
    /// </summary>
    int selectIndex = -1;
    /// <summary>
    /// Entry passed to the item click handler after a list rebuild: the matched entry, or else the
    /// first one.
    /// </summary>
    private GameObject seleObj;
    private GameObject panelTop;
    private GameObject drag;

    private GameObject liveness;
    private GameObject go_markRoot;
    private GameObject go_itemMark;
    private GameObject go_actMark;
    /// <summary>
    /// When false, a list rebuild keeps the current scroll position; event handlers clear it around
    /// a rebuild and set it back to true afterwards.
    /// </summary>
    bool Sc_ResetPosition = true;
    private GameObject temp_act;

    /// <summary>
    /// Top toggle to force on when the activity page is shown; toggles[1] is the daily one and
    /// toggles[0] the limited one.
    /// </summary>
    private UIToggle current;
    List<GameObject> dailyObjs = new List<GameObject>();
    List<GameObject> limitObjs = new List<GameObject>();

    UIGrid grid_left;

    private UIWidget mask;
    private GameObject m_findbackRedPoint;

    private bool NeedTween;

    public enum SubViewType
    {
        None = 0,
        DailyTask,
        LimitTask,
    }

    /// <summary>
    /// Which top tab the activity page shows; the list handlers overwrite it with their own tab
    /// when they run.
    /// </summary>
    SubViewType openSubPageId;
    /// <summary>
    /// Tab-specific key, parsed as an integer and compared with activity keys or ids to pick the
    /// entry to select; it must format as an integer when a list is built.
    /// </summary>
    object openSubPageParam;

    ExperienceViewType openViewType = ExperienceViewType.RCHD;

    public ExperienceView()
    {
    }

    public override string url
    {
        get { return "UI/Experience/ExperienceView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override bool isDestroy
    {
        get { return false; }
    }

    public override bool IsHideMainView
    {
        get
        {
            return true;
        }
    }

    public override bool IsShowMoney
    {
        get
        {
            return true;
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NORMAL;
        }
    }

    /// <summary>
    /// Looks up every child widget once, wires toggle handlers, attaches the embedded sub-view
    /// singletons to their child objects and builds the liveness slots for the first time.
    /// </summary>
    protected override void Init()
    {
        mask = FindInChild<UIWidget>("mask");
        // Sizes the mask to 3000 by 3000 so it covers well beyond the panel.
        mask.width = 3000;
        mask.height = 3000;
        FindInChild<Button>("btn_close").onClick = onCloseClick;
        _itemsScrollview = FindInChild<UIScrollView>("activitys/list/right");
        items = new List<ExperienceItem>();
        temp_act = FindChild("activitys/temp_act");
        none = FindChild("activitys/none");


        grid = FindInChild<UIGrid>("activitys/list/right/Grid");
        grid_left = FindInChild<UIGrid>("left");

        togRCHD = FindInChild<UIToggle>("left/ckb_rchd");
        togRCHD.startsActive = false;

        togQuickSweep = FindInChild<UIToggle>("left/ckb_findback");
        togQuickSweep.startsActive = false;

        togStronger = FindInChild<UIToggle>("left/ckb_stronger");
        togStronger.startsActive = false;

        

        toggles = new List<UIToggle>();
        // Counting down adds child "1" first and child "0" second, so toggles[0] is grid child 1
        // and toggles[1] is grid child 0.
        for (int i = 1; i >= 0; i--)
        {
            toggles.Add(FindInChild<UIToggle>("panelTop/scrollview/grid/" + i));
        }
        for (int i = 0; i < toggles.Count; i++)
        {
            // toggles[1] (child "0") builds the daily list and toggles[0] (child "1") the limited
            // list; the red dots under these children follow the same split.
            if (i == 1)
            {
                toggles[i].onStateChange = OnDailyTaskTogChange;
            }
            else
            {
                toggles[i].onStateChange = OnLimitTaskTogChange;
            }

            toggles[i].startsActive = false;
        }

        current = toggles[1];

        tips1 = FindChild("left/ckb_rchd/tips");
        tips1.SetActive(false);

        m_findbackRedPoint = FindChild("left/ckb_findback/tips");
        m_findbackRedPoint.SetActive(false);

        // All three left toggles share OnStateChange, which tells them apart through
        // UIToggle.current.
        togRCHD.onStateChange = togQuickSweep.onStateChange = togStronger.onStateChange = OnStateChange;
        List<SysLivenessVo> list = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();
        // The last table row's unikey is taken as the top liveness value, so the liveness table
        // must not be empty here.
        allLivenessNum = (int)list[list.Count - 1].unikey;
        slider = FindInChild<UISlider>("activitys/liveness/SliderScroll View/slider");
        go_markRoot = FindChild("activitys/go_markRoot").gameObject;
        go_itemMark = NGUITools.FindChild(go_markRoot, "go_itemMark").gameObject;
        go_actMark = NGUITools.FindChild(go_markRoot, "go_actMark").gameObject;

        labActive = FindInChild<UILabel>("activitys/liveness/active");
        // This plain number is replaced by formatted text as soon as RetSetLivenessReward runs
        // below.
        labActive.text = Singleton<ExperienceMode>.Instance.CurLivenessValue.ToString();

        GameObject obj = FindChild("week");
        obj.SetActive(false);
        // WeekView is hosted inside this window: its singleton is pointed at the "week" child,
        // which starts hidden and opens from the week button.
        Singleton<WeekView>.Instance.gameObject = obj;
        FindInChild<Button>("activitys/btn_week").onClick = (GameObject o) =>
        {
            Singleton<WeekView>.Instance.OpenView();
        };

        scrollView = FindInChild<UIScrollView>("activitys/list/right");
        scrollView.onDragProcess = (o) =>
        {
            NeedTween = false;
        };
        // The first build clones slots from the "items/0" template; later calls reuse slots by
        // name.
        RetSetLivenessReward(true);

        goActivitys = FindChild("activitys");

        labelTitle = FindInChild<UILabel>("bg/biaoti/label");

        panelTop = FindChild("panelTop");

        drag = FindChild("activitys/drag");
        liveness = FindChild("activitys/liveness");

        grid = FindInChild<UIGrid>("activitys/list/right/Grid");

        // Each embedded sub-view is bound to its child object and closed at once, so none is
        // visible until its toggle or button opens it.
        Singleton<NewFindBackView>.Instance.gameObject = FindChild("newFindback");
        Singleton<NewFindBackView>.Instance.CloseView();

        Singleton<Com.Game.Module.stronger.strongerView>.Instance.gameObject = FindChild("stronger");
        Singleton<Com.Game.Module.stronger.strongerView>.Instance.CloseView();

        Singleton<ActivityTips>.Instance.gameObject = FindChild("activitys/activitysTips");
        Singleton<ActivityTips>.Instance.CloseView();

        Singleton<ActivityTipsView>.Instance.gameObject = FindChild("activitys/ActivityTipsView");
        Singleton<ActivityTipsView>.Instance.CloseView();

        // Shifts the whole window 20 units to the left of its parent's origin.
        this.transform.localPosition = Vector3.left * 20;
    }
    /// <summary>
    /// 提供给子界面使用以获取相关参数
    /// </summary>
    /// <param name="subPageId"></param>
    /// <param name="subPageParam"></param>
    public void OpenSubView(SubViewType subPageId, object subPageParam)
    {
        this.openSubPageId = subPageId;
        this.openSubPageParam = subPageParam;
        bool isOpened = gameObject != null;
        this.OpenView();
        if (isOpened)
        {
        }
    }

    /// <summary>
    /// Moves the item marker back under go_markRoot, only while the window is open.
    /// </summary>
    public void OnItemJobBtnClickCB()
    {
        if (IsOpened)
            UtilsHelper.AddChild(go_markRoot.transform, go_itemMark.transform, false);
    }

    /// <summary>
    /// Reparents both markers back under go_markRoot; passing false leaves them where they are, as
    /// the limited list does after its own selection.
    /// </summary>
    void ResetSubViewInfo(bool removeMark = true)
    {
        if (removeMark)
        {
            UtilsHelper.AddChild(go_markRoot.transform, go_itemMark.transform, false);
            UtilsHelper.AddChild(go_markRoot.transform, go_actMark.transform, false);
        }
    }

    /// <summary>
    /// Applies the stored open parameters after the window opens: refreshes red dots and
    /// left-toggle visibility, turns on the left toggle for openViewType and, for the activity
    /// page, forces on the matching top tab.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        if (GuideScriptManager.Instance.IsInGuide)
        {
            // During a guide the daily tab is forced on one timer tick later, after the normal
            // selection below has run.
            vp_Timer.In(0, () => { toggles[1].value = true; });
        }

        m_findbackRedPoint.SetActive(Singleton<ExperienceMode>.Instance.isshowFindBackTips);
        
        
        togQuickSweep.gameObject.SetActive(Singleton<ExperienceMode>.Instance.ShowFindBackTogTime() &&  OpenLevelLimitManager.CheckOpenState((int)FunctionOpenConst.RewardFind) );
        // The stronger toggle is shown only when function 546 passes the open-level check.
        togStronger.gameObject.SetActive(OpenLevelLimitManager.CheckOpenState(546));
        
        
        // Turning on the left toggle runs OnStateChange and then a list handler, and both
        // overwrite openSubPageId, so the requested tab is saved here and restored before the
        // switch below.
        SubViewType openSubPageId = this.openSubPageId;
        switch (openViewType)
        {
            case ExperienceViewType.RCHD:
                UpdateTogState(togRCHD);
                break;
            case ExperienceViewType.QUICKSWEEP:
                UpdateTogState(togQuickSweep);
                break;
            case ExperienceViewType.STRONGER:
                UpdateTogState(togStronger);
                break;
        }
        if (openViewType == ExperienceViewType.RCHD)
        {
            bool isSel = false;
            this.openSubPageId = openSubPageId;
            switch (openSubPageId)
            {
                case SubViewType.DailyTask:
                    current = toggles[1];
                    current.ForceSetValueTrue();
                    isSel = true;
                    break;
                case SubViewType.LimitTask:
                    current = toggles[0];
                    current.ForceSetValueTrue();
                    isSel = true;
                    break;

            }
            // Any other value, including None, falls back to the daily tab and records DailyTask
            // as the open tab.
            if (!isSel)
            {
                current = toggles[1];
                this.openSubPageId = SubViewType.DailyTask;
                current.ForceSetValueTrue();
            }
            grid_left.Reposition();
        }

        FindChild("panelTop/scrollview/grid/1/hhhd").gameObject.SetActive_EX(Singleton<ExperienceMode>.Instance.limitActHasOpening && !Singleton<ExperienceMode>.Instance.limitActSeeOnceOrMore);
        UpdateDailyTaskHHHD();
        // Clears the activity red-point flag whenever CheckHaveActOpen reports true.
        if (Singleton<ExperienceMode>.Instance.CheckHaveActOpen())
        {
            Singleton<ExperienceMode>.Instance.m_isShowActivityRedPoint = false;
        }

        RetSetLivenessReward(false);
    }

    /// <summary>
    /// Makes sure the toggle's change handler runs even if the toggle is already on: it briefly
    /// allows an empty selection so the value can drop to false, then sets true again.
    /// </summary>
    void UpdateTogState(UIToggle tog)
    {
        if (tog.value)
        {
            tog.optionCanBeNone = true;
            tog.value = false;
            tog.optionCanBeNone = false;
            tog.value = true;
        }
        else
        {
            tog.value = true;
        }
    }

    /// <summary>
    /// The daily tab's red dot is lit by either the DailyTaskHHHD flag or costItemTips.
    /// </summary>
    void UpdateDailyTaskHHHD()
    {
        FindChild("panelTop/scrollview/grid/0/hhhd").gameObject.SetActive_EX(Singleton<ExperienceMode>.Instance.DailyTaskHHHD || Singleton<ExperienceMode>.Instance.costItemTips());
    }

    /// <summary>
    /// Main entry point for callers: stores the page, tab and tab parameter, then opens the window;
    /// omitted arguments give the activity page with the daily tab.
    /// </summary>
    public void OpenView(ExperienceViewType type, SubViewType openViewSubType = SubViewType.None, object subPageParam = null)
    {
        openViewType = type;
        this.openSubPageId = openViewSubType;
        this.openSubPageParam = subPageParam;
        OpenView();
    }


    /// <summary>
    /// Lays out one reward slot per SysLivenessVo row along the liveness slider, sets its label,
    /// reward tip, icon, collider and glow effect from the current liveness and RewardInfo, then
    /// moves the slider.
    /// </summary>
    private void RetSetLivenessReward(bool isFirst)
    {
        labActive.text = string.Format(LanguageManager.GetWord("ExperienceView_600"), Singleton<ExperienceMode>.Instance.CurLivenessValue);
        GameObject go = null;

        vigorList.Clear();
        List<SysLivenessVo> listVo = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();

        for (int i = 0; i < listVo.Count; i++)
        {
            var vo = listVo[i];
            vigorList.Add(listVo[i].unikey);
            // Only the first iteration of the first build takes the "items/0" template; every
            // other iteration looks the slot up by its unikey name.
            if (isFirst && go == null)
            {
                go = FindChild("activitys/liveness/SliderScroll View/slider/items/0");
            }
            else
            {
                GameObject cache = FindChild("activitys/liveness/SliderScroll View/slider/items/" + vo.unikey);
                if (cache == null)
                {
                    // A missing slot is cloned from the previous iteration's slot under the same
                    // parent, so the first lookup of a non-first build must succeed.
                    go = NGUITools.AddChild(go.transform.parent.gameObject, go);
                }
                else
                {
                    go = cache;
                }
            }
            // Renaming the slot to its unikey is what later lookups find and what SetRewardEffect
            // and OnClickReward parse back into a key.
            go.name = vo.unikey.ToString();
            UILabel lab = NGUITools.FindInChild<UILabel>(go, "lab");
            lab.text = vo.unikey.ToString();

            Vector3 vec = go.transform.localPosition;
            // 600*(i+1)/Count is integer division before the 1.5 factor: with 5 rows, slot 0 sits
            // at 120*1.5 = 180 and slot 4 at 600*1.5 = 900; with 7 rows slot 0 sits at 85*1.5 =
            // 127.5.
            vec.x = 600 * (i + 1) / listVo.Count * 1.5f;
            vec.y = 7.5f;
            go.transform.localPosition = vec;

            UIWidgetContainer tips = NGUITools.FindInChild<UIWidgetContainer>(go, "tips");
            // Clicking the open tip hides it again.
            tips.onClick = delegate(GameObject o)
            {
                o.SetActive(false);
            };
            UIGrid gri_reward = tips.FindInChild<UIGrid>("scrollview/grid");
            // One grid child per reward entry; each entry holds an item id at index 0 and a count
            // at index 1.
            List<GameObject> temp = VoUtils.GetGameObjList(gri_reward, vo.reward.Length);
            for (int j = 0; j < temp.Count; j++)
            {
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.reward[j][0]);
                NGUITools.FindInChild<UILabel>(temp[j], "name").text = item.name;
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(temp[j], "icon")).initContainer();
                ic.setGoods((uint)item.id, 0, true);
                ic.setItemCount(vo.reward[j][1], true);
                ic.updateGoodsSprite();
            }
            // Slots whose key is already in RewardInfo show icon1 and keep the icon collider
            // enabled.
            if (Singleton<ExperienceMode>.Instance.RewardInfo != null && Singleton<ExperienceMode>.Instance.RewardInfo.ContainsKey((ushort)vo.unikey))
            {
                NGUITools.FindInChild<UISprite>(go, "icon").SetItemIcon(vo.icon1);
                NGUITools.FindInChild<BoxCollider>(go, "icon").enabled = true;
            }
            else
            {
                NGUITools.FindInChild<UISprite>(go, "icon").SetItemIcon(vo.icon);
                // A reached slot that is not yet in RewardInfo has its icon collider disabled; a
                // slot not yet reached keeps it enabled so clicking opens the reward tip.
                if (Singleton<ExperienceMode>.Instance.CurLivenessValue >= vo.unikey)
                {
                    NGUITools.FindInChild<BoxCollider>(go, "icon").enabled = false;
                }
                else
                {
                    NGUITools.FindInChild<BoxCollider>(go, "icon").enabled = true;
                }
            }
            NGUITools.FindInChild<UISprite>(go, "bg").SetCommon(vo.back);
            NGUITools.FindInChild<UIWidgetContainer>(go, "icon").onClick = delegate(GameObject o)
            {
                tips.SetActive(true);
                gri_reward.Reposition();
            };
            // Sets the glow effect, tween, root collider and root click handler from the slot's
            // name.
            SetRewardEffect(go);

            // Slots above the current liveness get a click handler that does nothing, replacing
            // any earlier one.
            if (vo.unikey > Singleton<ExperienceMode>.Instance.CurLivenessValue)
            {
                NGUITools.FindInChild<Button>(go, null).onClick = (GameObject e) =>
                {
                    return;
                };
            }
        }
        UpdateSlider();
    }

    /// <summary>
    /// Maps a liveness value onto 0..1 with equal slider space per threshold and linear
    /// interpolation between neighbours, e.g. thresholds 20,50,80,100 and cur 65: part 0.25, index
    /// 2, result 0.5 + 0.25*(15/30) = 0.625; cur 10 gives 0.25*(10/20) = 0.125.
    /// </summary>
    private float GetSliderValue(float cur)
    {
        // Reads the last element before the null and count checks, so vigorList must already hold
        // at least one threshold.
        if (cur >= vigorList[vigorList.Count - 1])
        {
            return 1f;
        }
        if (vigorList != null && vigorList.Count > 0)
        {
            float part = 1f / vigorList.Count;
            int index = 0;
            foreach (var each in vigorList)
            {
                // Finds the first threshold at or above cur; equality counts, so cur 50 in the
                // example above gives index 1 and exactly 0.5.
                if (each >= cur) break;
                index++;
            }
            if (index == vigorList.Count)
            {
                return 1f;
            }
            float r = 0;
            if (index == 0)
            {
                r = index * part + part * (cur / vigorList[index]);

            }
            else
            {
                float base1 = index * part;
                // The segment width is a uint subtraction, so each threshold is expected to be
                // larger than the one before it.
                r = base1 + part * (((float)cur - vigorList[index - 1]) / (vigorList[index] - vigorList[index - 1]));
            }

            return r;
        }
        return 1f;
    }

    private void UpdateSlider()
    {
        slider.value = GetSliderValue(Singleton<ExperienceMode>.Instance.CurLivenessValue);
    }

    /// <summary>
    /// Resets the open parameters to the activity page with no tab, clears isGetRewardId, parks the
    /// markers and closes the embedded sub-views, so a later plain OpenView starts from defaults.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        openViewType = ExperienceViewType.RCHD;
        this.openSubPageId = SubViewType.None;
        this.openSubPageParam = 0;
        Singleton<ExperienceMode>.Instance.isGetRewardId = 0;
        ResetSubViewInfo();
        Singleton<WeekView>.Instance.CloseView();
        Singleton<NewFindBackView>.Instance.CloseView();
        Singleton<Com.Game.Module.stronger.strongerView>.Instance.CloseView();
        Singleton<ActivityTipsView>.Instance.CloseView();

        base.HandleBeforeCloseView();
    }

    List<SysLivenessVo> m_lsList;
    /// <summary>
    /// Returns the table position of the row whose unikey equals the argument, or 0 when none
    /// matches, the same as the first row; the table list is loaded once and cached.
    /// </summary>
    int BoxToIndex(int name)
    {
        if (m_lsList == null)
        {
            m_lsList = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();
        }
        for (int i = 0; i < m_lsList.Count; i++)
        {
            if (m_lsList[i].unikey == name)
            {
                return i;
            }
        }
        return 0;
    }

    Dictionary<uint, GameObject> m_EffectList;
    /// <summary>
    /// Drives one reward slot from its name: the glow effect and tween play and the slot button
    /// claims the reward only when the key is reached and not in RewardInfo; otherwise the effect
    /// is hidden, the tween paused and the button disabled.
    /// </summary>
    void SetRewardEffect(GameObject ic)
    {
        if (m_EffectList == null)
        {
            m_EffectList = new Dictionary<uint, GameObject>();
        }
        if (ic == null)
            return;
        ushort key = ushort.Parse(ic.name);
        // showEffect is false whenever RewardInfo is null, even for reached keys.
        bool showEffect = key <= Singleton<ExperienceMode>.Instance.CurLivenessValue && Singleton<ExperienceMode>.Instance.RewardInfo != null && !Singleton<ExperienceMode>.Instance.RewardInfo.ContainsKey(key);
        int index = BoxToIndex(key);
        SysLivenessVo vo = BaseDataMgr.instance.GetDataById<SysLivenessVo>(key);

        if (Singleton<ExperienceMode>.Instance.RewardInfo != null &&Singleton<ExperienceMode>.Instance.RewardInfo.ContainsKey(key))
        {
            NGUITools.FindInChild<UISprite>(ic, "icon").SetItemIcon(vo.icon1);
        }
        else
        {
            NGUITools.FindInChild<UISprite>(ic, "icon").SetItemIcon(vo.icon);
        }

        // Records the slot by key; the dictionary is not read elsewhere in this class.
        m_EffectList[key] = ic;
        GameObject eff = NGUITools.FindChild(ic.gameObject, "r_effect");
        if (eff != null)
        {
            eff.SetActive(showEffect);
        }
        else if (showEffect)
        {
            string url = UrlUtils.GetUIEffectUrl("10034");
            // The effect loads asynchronously; the callback returns early if the window closed
            // meanwhile, and looks for r_effect again because another call may have attached one
            // while the load was pending.
            AssetManager.Instance.LoadAsset<GameObject>(url, (effectPrefab) =>
            {
                if (!IsOpened)
                {
                    return;
                }
                eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                if (eff != null)
                {
                    eff.SetActive(showEffect);
                }
                else if (effectPrefab != null)
                {
                    eff = UnityEngine.Object.Instantiate(effectPrefab);
                    CommonEffectControler.DoGameObject(eff,url);
                    eff.SetActive(false);
                    NGUITools.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>(eff).AddLayer(
                    NGUITools.FindInChild<UIWidget>(ic, "icon"), "NGUI");
                    Vector3 scal = eff.transform.localScale;
                    eff.transform.parent = ic.transform;
                    eff.transform.localPosition = new Vector3(0, 11, 0);
                    eff.transform.localScale = Vector3.one * 1.5f;
                    eff.transform.localEulerAngles = Vector3.zero;
                    var ps = eff.GetComponentsInChildren<ParticleSystem>(true);
                    foreach (var each in ps)
                    {
                        // Particle start size is halved and start speed divided by 200 to suit the
                        // UI scale.
                        each.startSize = each.startSize / 2;
                        each.startSpeed = each.startSpeed / 200;
                    }
                    // State is re-evaluated at load time because liveness or RewardInfo may have
                    // changed since the request was made.
                    bool isActive = key <= Singleton<ExperienceMode>.Instance.CurLivenessValue && Singleton<ExperienceMode>.Instance.RewardInfo != null && !Singleton<ExperienceMode>.Instance.RewardInfo.ContainsKey(key);
                    eff.SetActive(isActive);
                    // The fixed name lets later calls find and toggle this effect instead of
                    // loading another.
                    eff.name = "r_effect";
                }
            });
        }
        UISprite icon = NGUITools.FindInChild<UISprite>(ic.gameObject, "icon");
        TweenPlay tpl = icon.gameObject.GetComponent<TweenPlay>();
        if (tpl==null)
        {
            // Adds a TweenPlay to the icon the first time; later calls reuse it.
            tpl = icon.gameObject.AddComponent<TweenPlay>().GetComponent<TweenPlay>();
        }
        SetTweenInfo(tpl);
        if (showEffect)
        {
            tpl.PlayForward();
            NGUITools.FindInChild<Button>(ic, null).onClick = OnClickReward;
            NGUITools.FindInChild<BoxCollider>(ic, null).enabled = true;
        }
        else
        {
            // Pause is only called when the player holds tweens.
            if (tpl.mTweens.Count != 0)
            {
                tpl.Pause();
            }
            NGUITools.FindInChild<Button>(ic, null).onClick = (GameObject o) =>
            {
                return;
            };
            NGUITools.FindInChild<BoxCollider>(ic, null).enabled = false;
        }
    }

    private void SetTweenInfo(TweenPlay tpl)
    {
        tpl.style = UITweener.Style.PingPong;
    }

    /// <summary>
    /// The slot's name is its unikey, parsed to ushort and sent as the reward id to claim.
    /// </summary>
    void OnClickReward(GameObject obj)
    {
        Singleton<ExperienceControl>.Instance.GetReward(ushort.Parse(obj.name));
    }

    /// <summary>
    /// Reacts only to a toggle turning on, using UIToggle.current to tell which of the three left
    /// toggles changed.
    /// </summary>
    void OnStateChange(bool state)
    {
        if (state)
        {
            if (UIToggle.current == togRCHD)
            {
                goActivitys.SetActive(true);
                panelTop.SetActive(true);
                labelTitle.text = LanguageManager.GetWord("ExperienceView_300");
                RetSetLivenessReward(false);
                // Reuses the tab recorded in openSubPageId; with None, the current toggle stays as
                // it was.
                if (openSubPageId == SubViewType.LimitTask)
                {
                    current = toggles[0];
                }
                else if (openSubPageId == SubViewType.DailyTask)
                {
                    current = toggles[1];
                }
                // ForceSetValueTrue runs the tab's list handler even when that tab is already on.
                current.ForceSetValueTrue();

                Singleton<Com.Game.Module.stronger.strongerView>.Instance.CloseView();
                Singleton<NewFindBackView>.Instance.CloseView();
            }
            else if (UIToggle.current == togQuickSweep)
            {
                panelTop.SetActive(false);
                labelTitle.text = LanguageManager.GetWord("ExperienceView_900");
                // Switching to a sub-view parks both markers and hides the activity page and top
                // tabs.
                ResetSubViewInfo();
                Singleton<NewFindBackView>.Instance.OpenView();
                Singleton<Com.Game.Module.stronger.strongerView>.Instance.CloseView();
                goActivitys.SetActive(false);
            }
            else if (UIToggle.current == togStronger)
            {
                panelTop.SetActive(false);
                labelTitle.text = LanguageManager.GetWord("ExperienceView_1100");
                ResetSubViewInfo();
                Singleton<Com.Game.Module.stronger.strongerView>.Instance.OpenView();
                Singleton<NewFindBackView>.Instance.CloseView();
                goActivitys.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Before closing, opens the goods-limits shop once when both flags are set, and clears canShow
    /// so it does not open again on the next close.
    /// </summary>
    void onCloseClick(GameObject go)
    {
        if (Singleton<GoodsLimitsShopMode>.Instance.canShow && Singleton<ExperienceMode>.Instance.isOpenLogview)
        {
            Singleton<GoodsLimitsShopView>.Instance.OpenView();
            Singleton<GoodsLimitsShopMode>.Instance.canShow = false;
        }
        
        Singleton<ExperienceMode>.Instance.isOpenLogview = false;
        CloseView();
    }

    private const int SPEED = 1000;
    float updateTime;
    private uint isLimit;
    private int itemCount;

    /// <summary>
    /// Polls the left activity toggle's red dot at most once per second; the list handlers set
    /// updateTime to 0 so the next frame refreshes it at once.
    /// </summary>
    public override void Update()
    {
        if (Time.time > updateTime)
        {
            tips1.SetActive(Singleton<ExperienceMode>.Instance.ActTogIsShowTip() || Singleton<ExperienceMode>.Instance.costItemTips());
            updateTime = Time.time + 1f;
        }

    }

    /// <summary>
    /// Opens the task bound to the clicked item through ExperienceMode.
    /// </summary>
    public void ItemOnClick(ExperienceItem item)
    {
        int taskId = (int)item.TaskID;
        Singleton<ExperienceMode>.Instance.OpenExperieItem(taskId);
    }

    /// <summary>
    /// Subscribes to data events from three modes; CancelUpdateHandler removes the same three
    /// handlers and must stay in step with this list.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        Singleton<ExperienceMode>.Instance.dataUpdated += Instance_dataUpdated;
        Singleton<OffHookMode>.Instance.dataUpdated+=Instance_dataUpdated;
        Singleton<Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<ExperienceMode>.Instance.dataUpdated -= Instance_dataUpdated;
        Singleton<OffHookMode>.Instance.dataUpdated-=Instance_dataUpdated;
        Singleton<Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
    }

    /// <summary>
    /// Codes 3 and 4 from DailyDungeonMode rebuild the daily list, only while the daily tab is
    /// open, with scroll reset turned off so the list stays where the player left it.
    /// </summary>
    private void DataUpdatedWithParam(object sender, int code, object param)
    {
        if (sender == Singleton<Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonMode>.Instance)
        {
            if (code == 3 && openSubPageId == SubViewType.DailyTask)
            {
                Sc_ResetPosition = false;
                OnDailyTaskTogChange(true);
                Sc_ResetPosition = true;
            }
            else if (code == 4 && openSubPageId == SubViewType.DailyTask)
            {
                Sc_ResetPosition = false;
                OnDailyTaskTogChange(true);
                Sc_ResetPosition = true;
            }
        }
    }

    /// <summary>
    /// Moves the activity marker under the clicked entry, offset down by half its height, and opens
    /// the tip for the limited activity whose key matches the entry name; a non-numeric name skips
    /// the tip.
    /// </summary>
    void OnLimitActItemBtnClick(GameObject go)
    {
        UtilsHelper.AddChild(go.transform, go_actMark.transform, true, Vector3.one, Vector3.down * go.GetComponent<UIWidget>().height * 0.5f);
        int key = 0;
        if (int.TryParse(go.name, out key))
        {
            Singleton<ActivityTipsView>.Instance.openViewByVO(BaseDataMgr.instance.GetItem<SysCrontabActivity>(x => x.key == key), 0, 0);
        }
    }

    /// <summary>
    /// From ExperienceMode: code 2 refreshes the daily red dot, the reward slots and an open daily
    /// list; code 3 refreshes only the slots; code 69904 only the find-back red dot; code 20 only
    /// the daily red dot. From OffHookMode, code 1 refreshes the daily red dot and rebuilds
    /// whichever tab is open without resetting scroll.
    /// </summary>
    void Instance_dataUpdated(object sender, int code)
    {
        if (sender == Singleton<ExperienceMode>.Instance)
        {
            if (code == 2)
            {
                UpdateDailyTaskHHHD();
                RetSetLivenessReward(false);
                if (openSubPageId == SubViewType.DailyTask)
                {
                    Sc_ResetPosition = false;
                    OnDailyTaskTogChange(true);
                    Sc_ResetPosition = true;
                }
            }
            else if (code == 3)
            {
                RetSetLivenessReward(false);
            }
            else if (code == 69904)
            {
                m_findbackRedPoint.SetActive(Singleton<ExperienceMode>.Instance.isshowFindBackTips);
                
            }
            else if (code == 20)
            {
                UpdateDailyTaskHHHD();
            }
        }
        else if (sender == Singleton<OffHookMode>.Instance)
        {
            if (code == 1)
            {
                UpdateDailyTaskHHHD();
                if (openSubPageId == SubViewType.LimitTask)
                {
                    Sc_ResetPosition = false;
                    OnLimitTaskTogChange(true);
                    Sc_ResetPosition = true;
                }
                else if (openSubPageId == SubViewType.DailyTask)
                {
                    Sc_ResetPosition = false;
                    OnDailyTaskTogChange(true);
                    Sc_ResetPosition = true;
                }
            }
        }

    }

    /// <summary>
    /// Sorts limited activities by state, lower first; activities whose open level is above the
    /// player's level are given state 4.
    /// </summary>
    int LimitActSort(SysCrontabActivity x, SysCrontabActivity y)
    {
        int xOpenLv = OpenLevelLimitManager.GetOpenLevel((int)x.id);
        int yOpenLv = OpenLevelLimitManager.GetOpenLevel((int)y.id);
        bool xShow = xOpenLv <= MeVo.instance.Level;
        bool yShow = yOpenLv <= MeVo.instance.Level;
        int xState = ExperienceMode.GetActivityState(x.key);
        xState = xShow ? xState : 4;
        int yState = ExperienceMode.GetActivityState(y.key);
        yState = yShow ? yState : 4;
        // Start time packs hour and minute as hour*1000+minute, e.g. 9:30 gives 9030 and 10:05
        // gives 10005.
        uint xStart = x.start_hour * 1000 + x.start_min;
        uint yStart = y.start_hour * 1000 + y.start_min;

        // With equal states other than 4, order is by start time, then last_time; when both states
        // are 4, open level comes first, then start time, then last_time.
        int result = xState < yState ? -1 : (xState > yState ? 1 : (xState != 4 ?
                        (xStart < yStart ? -1 : xStart > yStart ? 1 : x.last_time < y.last_time ? -1 : x.last_time > y.last_time ? 1 : 0) : (xOpenLv < yOpenLv ? -1 : xOpenLv > yOpenLv ? 1 : xStart < yStart ? -1 : xStart > yStart ? 1 : x.last_time < y.last_time ? -1 : x.last_time > y.last_time ? 1 : 0)));
        return result;
    }
    /// <summary>
    /// Rebuilds the shared grid as the limited-time list: sorts the activities, reuses or clones
    /// one row per activity key, picks the entry matching openSubPageParam or else the first,
    /// scrolls to it and opens its tip.
    /// </summary>
    void OnLimitTaskTogChange(bool state)
    {
        if (state)
        {
            if (openSubPageParam == null) openSubPageParam = 0;
            openSubPageId = SubViewType.LimitTask;
            selectIndex = -1;
            seleObj = null;
            
                List<SysCrontabActivity> listInfo = Singleton<ExperienceMode>.Instance.GetActLimitList();
                listInfo.Sort((x, y) =>
                {
                    return LimitActSort(x, y);
                });

            // Opening the limited tab while an activity is running marks it seen and hides its red
            // dot.
            if (Singleton<ExperienceMode>.Instance.limitActHasOpening)
                {
                    Singleton<ExperienceMode>.Instance.limitActSeeOnceOrMore = true;
                    FindChild("panelTop/scrollview/grid/1/hhhd").gameObject.SetActive_EX(false);
                }

            items.Clear();
            // All grid children are hidden first; only rows for the current list are shown again,
            // so rows of the other tab stay hidden.
            foreach (Transform child in grid.transform)
            {
                child.gameObject.SetActive_EX(false);
            }

                if (listInfo != null && listInfo.Count > 0)
                {
                    for (int i = 0; i < listInfo.Count; i++)
                    {
                        // Rows are found by activity key name, so each key gets one row object
                        // that is reused across rebuilds.
                        Transform cache = grid.transform.Find(listInfo[i].key.ToString());
                        if (cache == null)
                        {
                            GameObject limitObj = GameObject.Instantiate(temp_act);
                            cache = limitObj.transform;
                            UtilsHelper.AddChild(grid.transform, cache, true);
                        }
                        else
                        {
                            cache.gameObject.SetActive_EX(true);
                        }

                        // Sibling order follows the sorted list so Reposition lays rows out in
                        // that order.
                        cache.SetSiblingIndex(i);
                        cache.gameObject.GetComponent<UIWidgetContainer>().onClick = OnLimitActItemBtnClick;
                        cache.name = listInfo[i].key.ToString();
                        ExperienceItem e = cache.GetComponent<ExperienceItem>();
                        if (e == null)
                        {
                            e = cache.gameObject.AddComponent<ExperienceItem>();
                            e.Init();
                        }
                        e.InitData(listInfo[i]);
                        // Clears the daily data on a reused row, since the same row objects may
                        // have served the daily tab.
                        e.m_taskDailyVo = null;
                        // openSubPageParam was set to 0 when null, so with no parameter only an
                        // activity with key 0 matches.
                        if (openSubPageId == SubViewType.LimitTask && listInfo[i].key == int.Parse(openSubPageParam.ToString()))
                        {
                            selectIndex = i + 1;
                            seleObj = cache.gameObject;
                        }
                        if (seleObj == null && i == 0)
                        {
                            seleObj = cache.gameObject;
                        }
                    }
                }
                grid.animateSmoothly = false;
                grid.Reposition();

                none.SetActive(false);

                updateTime = 0;
            

            // Entries past the fourth are scrolled into view: the offset is (selectIndex - 3.5)
            // rows added to the view's current position, e.g. selectIndex 6 with 100-unit cells
            // moves up 250.
            if (selectIndex > 4)
            {
                UIScrollView sc = grid.GetComponentInParent<UIScrollView>();
                Vector3 pos = Vector3.zero;
                pos = sc.transform.localPosition + Vector3.up * (selectIndex - 3.5f) * grid.cellHeight;
                SVMoveTo(sc, pos);
            }
            if (seleObj != null)
            {
                OnLimitActItemBtnClick(seleObj);
            }
            ResetSubViewInfo(false);
            if (Sc_ResetPosition)
            {
                _itemsScrollview.ResetPosition();
            }
        }
    }

    /// <summary>
    /// Hides the objects held in dailyObjs or limitObjs; true hides the daily ones, false the
    /// limited ones.
    /// </summary>
    void HideTaskType(bool isLimit)
    {
        if (isLimit)
        {
            for (int i = 0; i < dailyObjs.Count; i++)
            {
                dailyObjs[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < limitObjs.Count; i++)
            {
                limitObjs[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Passes 100 as the second argument during a guide and 8 otherwise.
    /// </summary>
    void SVMoveTo(UIScrollView sv, Vector3 pos)
    {
        if (GuideScriptManager.Instance.IsInGuide)
        {
            sv._MoveTo(pos, 100);
        }
        else
        {
            sv._MoveTo(pos, 8);
        }
    }

    /// <summary>
    /// Same as the limited click handler, but looks up the daily activity whose id matches the
    /// entry name.
    /// </summary>
    void OnDailyActItemBtnClick(GameObject go)
    {
        UtilsHelper.AddChild(go.transform, go_actMark.transform, true, Vector3.one, Vector3.down * go.GetComponent<UIWidget>().height * 0.5f);
        int key = 0;
        if (int.TryParse(go.name, out key))
        {
            Singleton<ActivityTipsView>.Instance.openViewByVO(BaseDataMgr.instance.GetItem<SysDailyActivityVo>(x => x.id == key), 0, 0);
        }
    }

    /// <summary>
    /// 日常活动
    /// </summary>
    /// <param name="state"></param>
    void OnDailyTaskTogChange(bool state)
    {
        if (state)
        {
            // Unlike the limited list, the scroll reset here happens before the rebuild.
            if (Sc_ResetPosition)
            {
                _itemsScrollview._Reset_();
            }
            if (openSubPageParam == null) openSubPageParam = 0;
            openSubPageId = SubViewType.DailyTask;

            HideTaskType(false);
            selectIndex = -1;
            seleObj = null;
            List<SysDailyActivityVo> listInfo = Singleton<ExperienceMode>.Instance.GetActList();
            listInfo.Sort(new Comparison<SysDailyActivityVo>(Singleton<ExperienceMode>.Instance.SortCompare));

            foreach (Transform child in grid.transform)
            {
                child.gameObject.SetActive_EX(false);
            }

            if (listInfo != null && listInfo.Count > 0)
            {
                bool hasGuide = false;
                for (int i = 0; i < listInfo.Count; i++)
                {
                    Transform cache = grid.transform.Find(listInfo[i].id.ToString());
                    if (cache == null)
                    {
                        GameObject limitObj = GameObject.Instantiate(temp_act);
                        cache = limitObj.transform;
                        UtilsHelper.AddChild(grid.transform, cache, true);
                    }
                    else
                    {
                        cache.gameObject.SetActive(true);
                    }
                    
                    // Once the row matching isGetRewardId is met, hasGuide stays true, so that row
                    // and every later one is placed explicitly at y = -66*(i+1), e.g. i = 2 gives
                    // -198.
                    if (Singleton<ExperienceMode>.Instance.isGetRewardId == listInfo[i].id)
                    {
                        hasGuide = true;
                    }
                    
                    if (hasGuide)
                    {
                        cache.transform.localPosition = new Vector3(0f, -66 * (i + 1), 0);
                    }

                    cache.SetSiblingIndex(i);
                    cache.gameObject.GetComponent<UIWidgetContainer>().onClick = OnDailyActItemBtnClick;
                    cache.name = listInfo[i].id.ToString();
                    ExperienceItem e = cache.GetComponent<ExperienceItem>();
                    if (e == null)
                    {
                        e = cache.gameObject.AddComponent<ExperienceItem>();
                        e.Init();
                    }
                    e.InitData(listInfo[i]);
                    // Clears the limited data on a reused row, since the same row objects may have
                    // served the limited tab.
                    e.m_taskLimitVo = null;
                    // The first row is the fallback; a later match replaces it.
                    if (seleObj == null && i == 0)
                    {
                        seleObj = cache.gameObject;
                    }
                    if (openSubPageId == SubViewType.DailyTask && listInfo[i].id == int.Parse(openSubPageParam.ToString()))
                    {
                        // The matched row also gets the item marker, labelled with the activity
                        // name after an NGUI colour tag and fixed text.
                        go_itemMark.transform.Find("lab_title").GetComponent<UILabel>().text = "[62432b]前往"+ listInfo[i].name;
                        UtilsHelper.AddChild(cache, go_itemMark.transform, true, Vector3.one, Vector3.down * cache.GetComponent<UIWidget>().height * 0.5f);
                        selectIndex = i + 1;
                        seleObj = cache.gameObject;
                    }
                }
            }
            // Smooth animation is used only when isGetRewardId is non-zero, so rows placed above
            // move to their slots instead of jumping.
            grid.animateSmoothly = (Singleton<ExperienceMode>.Instance.isGetRewardId != 0);
            grid.Reposition();
            if (selectIndex > 4)
            {
                UIScrollView sc = grid.GetComponentInParent<UIScrollView>();
                Vector3 pos = Vector3.zero;
                // Here the scroll target is measured from zero rather than from the view's current
                // position: selectIndex 6 with 100-unit cells targets 250 up.
                pos = Vector3.up * (selectIndex - 3.5f) * grid.cellHeight;
                SVMoveTo(sc, pos);
            }
            none.SetActive(false);
            updateTime = 0;

            if (seleObj != null)
            {
                OnDailyActItemBtnClick(seleObj);
            }
            // Records in ExperienceMode that the daily list has been shown.
            Singleton<ExperienceMode>.Instance.isShowed = true;
        }
    }

    /// <summary>
    /// Returns the one-based position of go among the active children of grid; if go is not found,
    /// the count of active children is returned.
    /// </summary>
    int GetActivityObjIndex(Transform grid, GameObject go)
    {
        int i = 0;
        foreach (Transform child in grid)
        {
            if (child.gameObject.activeSelf)
            {
                i++;
                if (child.gameObject == go)
                    return i;
            }
        }
        return i;
    }
}
