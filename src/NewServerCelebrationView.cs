/*
 * Hosts the new-server celebration window: a left-hand list of time-limited activity tabs and four
 * child panels (wedding, blood, pay award, turntable), held as singletons and shown one at a time.
 * Init binds each child singleton to its GameObject, and AfterInit registers them by their
 * EViewType id. Opening builds the tab list from SysFestival configs, naming each tab after its
 * guide_id; a tab click parses that name to choose which child panel to open and where to place
 * the selection mark. Model updates refresh the list, and the window closes itself once the
 * activity as a whole is out of time.
 */
using UnityEngine;
using com.game.manager;
using System.Collections.Generic;
using com.game.data;
using com.game.utils;
using com.game.module.test;
using com.game.vo;
using System;

public class NewServerCelebrationView : BaseView<NewServerCelebrationView>
{
    /// <summary>
    /// This maps EViewType ids to child panels, and the same ids are used as tab names and as
    /// curSelectView values.
    /// </summary>
    private Dictionary<uint, IView> subViewDic = new Dictionary<uint, IView>();

    /// <summary>
    /// This is the id of the child panel currently open, or 0 when none is open; it is reset on
    /// close.
    /// </summary>
    private UInt32 curSelectView;

    float timer;

    #region UI组件
    GameObject go_title;
    UILabel lab_title;
    GameObject temp_item;
    UIScrollView sv_;
    UIGrid grid_;
    Button btn_close;

    GameObject go_child;
    GameObject go_markRoot;
    GameObject go_funcMark;
    #endregion

    public override int panelID
    {
        get
        {
            return (int)EViewType.NewServerCelebrationView;
        }
    }

    public override string url
    {
        get
        {
            return "UI/Activity/NewServerCelebrationView.assetbundle";
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NORMAL;
        }
    }

    public override bool IsShowMoney
    {
        get
        {
            return true;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        base.Init();
        go_title = FindChild("go_title");
        lab_title = FindInChild<UILabel>("go_title/lab_title");
        temp_item = FindChild("list/temp_item");
        sv_ = FindInChild<UIScrollView>("list/sv_");
        grid_ = FindInChild<UIGrid>("list/sv_/grid_");
        btn_close = FindInChild<Button>("btn_close");

        go_child = FindChild("go_child");

        go_markRoot = FindChild("go_markRoot");
        go_funcMark = FindChild("go_markRoot/go_funcMark");


        btn_close.onClick = OnClickClose;

        // Each child panel is given its GameObject from under go_child and then closed at once, so
        // all of them start hidden until a tab selects one.
        Singleton<NewServerCelebration_WeddingView>.Instance.gameObject = NGUITools.FindChild(go_child, "NewServerCelebration_WeddingView");
        Singleton<NewServerCelebration_WeddingView>.Instance.CloseView();

        Singleton<NewServerCelebration_BloodView>.Instance.gameObject = NGUITools.FindChild(go_child, "NewServerCelebration_BloodView");
        Singleton<NewServerCelebration_BloodView>.Instance.CloseView();

        Singleton<NewServerCelebration_PayAwardView>.Instance.gameObject = NGUITools.FindChild(go_child, "NewServerCelebration_PayAwardView");
        Singleton<NewServerCelebration_PayAwardView>.Instance.CloseView();

        Singleton<NewServerCelebration_TurntableView>.Instance.gameObject = NGUITools.FindChild(go_child, "NewServerCelebration_TurntableView");
        Singleton<NewServerCelebration_TurntableView>.Instance.CloseView();
    }

    protected override void AfterInit()
    {
        base.AfterInit();


        // Dictionary.Add throws on a key that already exists. These four entries must therefore be
        // added only once for each fill of the dictionary; Destroy clears it again.
        subViewDic.Add((uint)EViewType.NewServerCelebrationView_Wedding, Singleton<NewServerCelebration_WeddingView>.Instance);
        subViewDic.Add((uint)EViewType.NewServerCelebrationView_Blood, Singleton<NewServerCelebration_BloodView>.Instance);
        subViewDic.Add((uint)EViewType.NewServerCelebrationView_PayAward, Singleton<NewServerCelebration_PayAwardView>.Instance);
        subViewDic.Add((uint)EViewType.NewServerCelebrationView_Turntable, Singleton<NewServerCelebration_TurntableView>.Instance);
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        lab_title.text = LanguageManager.GetWord("NewServerCelebrationView_Title");
    }

    public override void CloseView()
    {
        // Both values are cleared so that the next OpenView without an id falls back to the
        // default tab.
        subTypeId = 0;
        curSelectView = 0;
        base.CloseView();
    }

    public override void Update()
    {
        base.Update();
        // This check runs at most about once every 2 seconds of real time. For example, with
        // timer=10 it first passes when the time goes past 12, and then it records the new time.
        if (Time.realtimeSinceStartup - 2 > timer)
        {
            timer = Time.realtimeSinceStartup;
            if (Singleton<NewServerActivityMode>.Instance.IsOutTime())
            {
                CloseView();
            }
        }
    }

    #region 外部打开
    UInt32 subTypeId;
    public void OpenView(UInt32 id)
    {
        // The id has to be stored before OpenView, because HandleAfterOpenView reads it to decide
        // which tab to select.
        subTypeId = id;
        OpenView();
    }
    #endregion


    #region 界面相关
    /// <summary>
    /// 显示完成时
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        // The out-of-time check in Update starts counting from the moment the window opens.
        timer = Time.realtimeSinceStartup;
        base.HandleAfterOpenView();

        grid_.sorted = false;
        go_funcMark.SetActive_EX(false);
        ShowFuncList();
        // Zero or the Fangchenmi id means no specific tab was requested, so the first tab is
        // selected.
        if (subTypeId == 0 || subTypeId == (uint)EViewType.Fangchenmi)
        {
            SetDefaultSelect();
        }
        else
        {
            // Tabs are named after their guide_id in ShowFuncList, which is why the requested id
            // can be found by name. If no active or pooled tab has that name, the default
            // selection is used instead.
            Transform trans = grid_.transform.Find(subTypeId.ToString());
            if (trans != null)
            {
                OnFuncItemBtnClick(trans.gameObject);
            }
            else
            {
                SetDefaultSelect();
            }
        }
    }

    /// <summary>
    /// 即将关闭时
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        // The selection mark is moved back under its own root before close, so it is no longer
        // parented under a pooled tab item.
        UtilsHelper.AddChild(go_markRoot.transform, go_funcMark.transform, false);
    }

    public override void Destroy()
    {
        // Every child panel is closed before the dictionary is emptied. This lets a later
        // Init/AfterInit cycle add the same keys again.
        foreach(var data in subViewDic)
        {
            data.Value.CloseView();
        }
        subViewDic.Clear();
        base.Destroy();
    }
    #endregion

    #region 数据监听
    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<NewServerActivityMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<NewServerActivityMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (sender == Singleton<NewServerActivityMode>.Instance)
        {
            uint id = 0;
            // Codes 16 and 9 leave id at 0, so the block below is skipped. Codes 17 to 20 each map
            // to one child panel, and any other code returns at once.
            if (code == 16 || code == 9)
            { 
                //全面更新
            }
            else if (code == 17)
            {
                id = (uint)EViewType.NewServerCelebrationView_Wedding;
            }
            else if (code == 18)
            {
                id = (uint)EViewType.NewServerCelebrationView_Blood;
            }
            else if (code == 19)
            {
                id = (uint)EViewType.NewServerCelebrationView_PayAward;
            }
            else if (code == 20)
            {
                id = (uint)EViewType.NewServerCelebrationView_Turntable;
            }
            else
            {
                return;
            }

            if (id != 0)
            {
                // The tab list is rebuilt without resetting the scroll position, so tabs whose
                // activity has expired disappear in place.
                ShowFuncList(false);
                if (Singleton<NewServerActivityMode>.Instance.IsOutTime(id) && curSelectView == id)
                {
                    // If the panel that just expired is the one being shown, it is closed and the
                    // first remaining tab is selected.
                    OP(id, false);
                    SetDefaultSelect();
                }
            }
        }
    }
    #endregion

    #region 效果相关
    /// <summary>
    /// This returns null for an id that has no registered panel, and OP then does nothing for that
    /// id.
    /// </summary>
    IView GetSubView(uint panelId)
    {
        IView view = null;
        subViewDic.TryGetValue(panelId, out view);
        return view;
    }

    private void OP(uint id, bool open)
    {
        var v = GetSubView(id);
        if (v != null)
        {
            if (open)
            {
                v.OpenView();
            }
            else
            {
                v.CloseView();
            }
        }
    }
    #endregion

    #region 功能列表
    /// <summary>
    /// Tabs are pooled by index in the same way as the reward rows. A config gets a tab only if it
    /// is TimeLimint, passes CheckOpenState and is not out of time. Surplus children are hidden
    /// from the end.
    /// </summary>
    void ShowFuncList(bool restSV = true)
    {
        if (restSV)
            ExtendUtils._Reset_(sv_, Vector3.zero);
        var list = BaseDataMgr.instance.GetDataListByType<SysFestival>();
        int i = 0;
        if (list != null)
        {
            for (int n = 0; n < list.Count; n++)
            {
                if (list[n].type == (uint)EActivityTpye.TimeLimint && OpenLevelLimitManager.CheckOpenState((int)list[n].guide_id, false) && !Singleton<NewServerActivityMode>.Instance.IsOutTime(list[n].guide_id))
                {
                    Transform trans;
                    if (i < grid_.transform.childCount)
                    {
                        trans = grid_.transform.GetChild(i);
                        ExtendUtils.SetActive_EX(trans.gameObject, true);
                    }
                    else
                    {
                        GameObject go = GameObject.Instantiate<GameObject>(temp_item);
                        trans = go.transform;
                        UtilsHelper.AddChild(grid_.transform, trans, true);

                        // The click handler is attached only when a tab is first created; reused
                        // tabs keep the handler they already have.
                        go.GetComponent<Button>().onClick = OnFuncItemBtnClick;
                    }
                    ++i;

                    NGUITools.AddMissingComponent<UIDragScrollView>(trans.gameObject);
                    NewServerCelebrationFuncItem c = NGUITools.AddMissingComponent<NewServerCelebrationFuncItem>(trans.gameObject);
                    c.SetData(list[n]);
                    // The tab is renamed to its guide_id on every rebuild, and OnFuncItemBtnClick
                    // and HandleAfterOpenView depend on that name.
                    trans.name = list[n].guide_id.ToString();
                }
            }
        }

        int j = grid_.transform.childCount;
        while (i < j)
        {
            ExtendUtils.SetActive_EX(grid_.transform.GetChild(--j).gameObject, false);
        }
        grid_.Reposition();
    }

    /// <summary>
    /// The tab's name is parsed back into its panel id. A name that is not a number shows an error
    /// message.
    /// </summary>
    void OnFuncItemBtnClick(GameObject go)
    {
        uint id = 0;
        if (uint.TryParse(go.name, out id))
        {
            // The selection goes ahead only when checkLeveByGuideLimitID returns false for the
            // player's current level; otherwise the click is ignored.
            if (!OpenLevelLimitManager.checkLeveByGuideLimitID((int)id, MeVo.instance.Level))
            {
                // All other children, hidden pooled ones included, are deselected and their child
                // panels closed, so at most one panel stays open.
                foreach (Transform trans in grid_.transform)
                {
                    if (trans.gameObject != go)
                    {
                        var item = trans.GetComponent<NewServerCelebrationFuncItem>();
                        item.SetSelectState(false);
                        OP(item.ID, false);
                    }
                }
                // The mark is parented under the clicked tab and offset down by half of its widget
                // height. For example, a tab 80 units high puts the mark at (0,-40,0).
                UtilsHelper.AddChild(go.transform, go_funcMark.transform, true, Vector3.one, Vector3.down * go.GetComponent<UIWidget>().height * 0.5f);
                go.GetComponent<NewServerCelebrationFuncItem>().SetSelectState(true);
                OP(id, true);
                curSelectView = id;
            }
        }
        else
        {
            com.game.Public.Message.MessageManager.ShowError("error");
        }
    }

    /// <summary>
    /// Only the first child is considered, and only if it is active; when the list is empty or
    /// fully hidden, nothing is selected.
    /// </summary>
    void SetDefaultSelect()
    {
        if (grid_.transform.childCount > 0)
        {
            var go = grid_.transform.GetChild(0).gameObject;
            if (go.activeSelf)
            {
                OnFuncItemBtnClick(go);
            }
        }
    }
    #endregion
}
