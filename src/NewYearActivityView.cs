/*
 * Hosts the festival activity window: a left-hand list built from SysFestival rows, plus a set of
 * singleton sub-views. Each sub-view is bound to a child object under go_child and keyed by id in
 * subViewDic. Opening with an id selects the list entry with that name, or falls back to the first
 * entry. Clicking an entry closes every other entry's sub-view, moves the go_funcMark marker under
 * the clicked entry and opens that entry's own sub-view. Model update codes are mapped to those
 * ids to refresh the list and drop a selection whose activity has expired, and a two-second poll
 * closes the whole window once the model reports all activities out of time.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.Public;
using Message = com.game.Public.Message;
using com.game.vo;
using UnityEngine;
using XLua;
using Com.Game.Module.Activity;

[Hotfix(HotfixFlag.Stateless)]
public class NewYearActivityView : BaseView<NewYearActivityView>
{
    /// <summary>
    /// Id of the sub-view opened by the last entry click; DataUpdated compares against it, and it
    /// is reset to 0 on close.
    /// </summary>
    private uint curSelectView;
    /// <summary>
    /// Real-time stamp of the last out-of-time poll in Update; restarted on each open.
    /// </summary>
    private float timer;
    
    private GameObject go_title;
    private UILabel lab_title;
    private GameObject temp_item;
    private UIScrollView sv_;
    private UIGrid grid_;
    private Button btn_close;
    private GameObject go_child;

    private GameObject go_markRoot;//mark起点
    private GameObject go_funcMark;

    /// <summary>
    /// Entry id requested through OpenView(uint); 0 or this panel's own id means no specific entry.
    /// </summary>
    private uint subTypeId;

    /// <summary>
    /// Maps list entry ids (the guide_id values used as item names) to sub-view singletons; two ids
    /// share NewYear_PayAwardView.
    /// </summary>
    private Dictionary<uint, IView> subViewDic = new Dictionary<uint, IView>();

    public override int panelID { get { return 478; } }
    public override string url { get { return "UI/Activity/NewYearActivityView.assetbundle"; } }
    public override ShowTweenType isShowTween { get { return ShowTweenType.NORMAL; } }
	public override bool IsShowMoney { get { return true; } }
    public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
    public override bool isDestroy { get { return true; } }

    protected override void Init()
    {
        base.Init();
        go_title = FindChild("go_title");
        lab_title = FindInChild<UILabel>("go_title/lab_title");
        temp_item = FindChild("list/temp_item");
        sv_ = FindInChild<UIScrollView>("list/sv_");
        grid_ = FindInChild<UIGrid>("list/sv_/grid_");
        fdi = btn_close = FindInChild<Button>("btn_close");
        go_child = FindChild("go_child");
        btn_close.onClick = OnClickClose;

        go_markRoot = FindChild("go_markRoot");
        go_funcMark = go_markRoot.FindChild("go_funcMark");

        // Each sub-view singleton is bound to its child object and closed at once, so none shows
        // until an entry is selected.
        Singleton<NewYear_PayAwardView>.Instance.gameObject = go_child.FindChild("NewYear_PayAwardView");
        Singleton<NewYear_PayAwardView>.Instance.CloseView();
        Singleton<NewYear_MonsterView>.Instance.gameObject = go_child.FindChild("NewYear_MonsterView");
        Singleton<NewYear_MonsterView>.Instance.CloseView();
        Singleton<NewYearRobber>.Instance.gameObject = go_child.FindChild("NewYear_Robber");
        Singleton<NewYearRobber>.Instance.CloseView();
        Singleton<NewYearThayerLight>.Instance.gameObject = go_child.FindChild("NewYear_ThayerLight");
        Singleton<NewYearThayerLight>.Instance.CloseView();
        Singleton<NewYearLoginGift>.Instance.gameObject = go_child.FindChild("NewYear_LoginGift");
        Singleton<NewYearLoginGift>.Instance.CloseView();
        Singleton<NewYear_BlackMarketView>.Instance.gameObject = go_child.FindChild("NewYear_BlackMarketView");
        Singleton<NewYear_BlackMarketView>.Instance.CloseView();
        Singleton<NewYearThayerGiftView>.Instance.gameObject = go_child.FindChild("NewYear_ThayerGift");
        Singleton<NewYearThayerGiftView>.Instance.CloseView();
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        // Keys must match the guide_id values that ShowFuncList writes into item names, because
        // OnFuncItemBtnClick parses the name back into this key.
        subViewDic.Add(473, Singleton<NewYear_PayAwardView>.Instance);
        subViewDic.Add(472, Singleton<NewYear_PayAwardView>.Instance);
        subViewDic.Add(471, Singleton<NewYear_MonsterView>.Instance);
        subViewDic.Add(474, Singleton<NewYear_BlackMarketView>.Instance);
        subViewDic.Add(469, Singleton<NewYearRobber>.Instance);
        subViewDic.Add(476, Singleton<NewYearThayerLight>.Instance);
        subViewDic.Add(468, Singleton<NewYearLoginGift>.Instance);
        subViewDic.Add(475, Singleton<NewYearThayerGiftView>.Instance);
    }


    protected override void DisposeLangText()
    {
        base.DisposeLangText();

        lab_title.text = "新春盛典";
    }

    public override void CloseView()
    {
        // Clearing both ids means a later plain OpenView starts at the default entry.
        subTypeId = 0;
        curSelectView = 0;
		base.CloseView();
	}

    public void OpenView(uint id)
    {
        subTypeId = id;
        base.OpenView();
    }


    public override void Update()
    {
        base.Update();
        // Polls at most every two seconds: with timer 10.0, realtime 11.9 gives 9.9, which is not
        // greater, while 12.1 gives 10.1, so the check runs and timer becomes 12.1.
        if (Time.realtimeSinceStartup - 2f > timer)
        {
            timer = Time.realtimeSinceStartup;
            if (Singleton<NewYearActivityMode>.Instance.IsOutTime())//全部活动时间结束
            {
                CloseView();
            }
        }
    }

    protected override void HandleAfterOpenView()
    {
        // Restarting the timer here delays the first out-of-time poll until two seconds after
        // opening.
        timer = Time.realtimeSinceStartup;
        base.HandleAfterOpenView();
        // With sorting off, Reposition keeps the config order in which ShowFuncList fills the
        // children.
        grid_.sorted = false;
        // The marker stays hidden until a selection re-parents it under an entry.
        go_funcMark.SetActive_EX(false);
        ShowFuncList();

        if (subTypeId == 0 || subTypeId == 478)//跳转活动入口
        {
            SetDefaultSelect();
        }
        else
        {
            // Entries are named by guide_id, so the requested id is found by name; an entry that
            // is missing or was filtered out falls back to the first one.
            Transform targetBtnTra = grid_.transform.Find(subTypeId.ToString());
            if (targetBtnTra != null)
            {
                OnFuncItemBtnClick(targetBtnTra.gameObject);
            }
            else
            {
                SetDefaultSelect();
            }
        }
    }

    /// <summary>
    /// 处理关闭面板前的事情
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();

        // Returns the marker from the selected list item to its root, so it is not left under an
        // item that the next ShowFuncList may hide or rename.
        go_markRoot.transform.AddChild(go_funcMark.transform, false);
    }


    public override void Destroy()
    {
        // Closes every registered sub-view; NewYear_PayAwardView is reached through two keys, so
        // its CloseView runs twice.
        var em = subViewDic.GetEnumerator();
        while (em.MoveNext())
        {
            em.Current.Value.CloseView();
        }
        subViewDic.Clear();
        base.Destroy();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<NewYearActivityMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<NewYearActivityMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (sender == Singleton<NewYearActivityMode>.Instance)
        {
            // Codes with no mapping return early without touching the list, and several codes can
            // share one id.
            uint id = 0;
            switch (code)
            {
                case 256://累充
                    id = 473;
                    break;
                case 272://体验VIP
                    id = 472;
                    break;
                case 288://年兽
                    id = 471;
                    break;
                case 13://抢小偷
                    id = 469;
                    break;
                case 15://复仇之光
                case 16:
                    id = 476;
                    break;
                case 12://登陆豪礼
                case 11://充值返利
                    id = 468;
                    break;
                case 17:
                case 18://答题
                    id = 475;
                    break;
                case 304://黑市
                    id = 474;
                    break;
                default:
                    return;
            }
            //更新左侧列表
            ShowFuncList(false);

            // ShowFuncList(false) has already refreshed the list and kept the scroll position. If
            // the changed activity has expired and is the one on show, its sub-view is closed and
            // the first active entry is selected. That entry was just filtered out, so the default
            // is a different one, or none if nothing remains.
            if (Singleton<NewYearActivityMode>.Instance.IsOutTime(id))
            {
                if (curSelectView == id)
                {
                    OP(id, false);
                    SetDefaultSelect();
                }
            }
        }
    }

    private IView GetSubView(uint panelId)
    {
        IView defaultView = null;
        // TryGetValue leaves defaultView null for an unknown id, so callers get null rather than
        // an exception.
        subViewDic.TryGetValue(panelId, out defaultView);
        return defaultView;
    }

    private void OP(uint id, bool open)
    {
        IView view = GetSubView(id);
        if (view != null)
        {
            if (open)
            {
                // Both pay ids share one view, which is opened with the chosen id so that view
                // receives which of the two was selected.
                if (id == 473 ||
                    id == 472)
                {
                    (view as NewYear_PayAwardView).OpenView(id);
                }
                else
                {
                    view.OpenView();
                }
                if (id == 474)
                {
                    // Opening the market also sets the model's black-market click flag.
                    Singleton<NewYearActivityMode>.Instance.SetBlackMarketClick(true);
                }
            }
            else
            {
                view.CloseView();
            }
        }
    }

    /// <summary>
    /// restSV false keeps the current scroll position. Children are reused by index and extra ones
    /// are instantiated from temp_item, so the grid never loses children; surplus ones are only
    /// hidden.
    /// </summary>
    private void ShowFuncList(bool restSV = true)
    {
        if (restSV)
        {
            sv_._Reset_();
        }
        List<SysFestival> datas = BaseDataMgr.instance.GetDataListByType<SysFestival>();
        int index = 0;
        if (datas != null)
        {
            for(int i = 0; i < datas.Count; i++)
            {
                // An entry is listed only if its row has type 1, its guide_id passes the
                // open-state check and the model does not report it out of time.
                if (datas[i].type == 1 && OpenLevelLimitManager.CheckOpenState((int)datas[i].guide_id, false) 
                    && !Singleton<NewYearActivityMode>.Instance.IsOutTime(datas[i].guide_id))
                {
                    Transform tra;
                    if (index < grid_.transform.childCount)
                    {
                        tra = grid_.transform.GetChild(index);
                        tra.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        GameObject go = GameObject.Instantiate(temp_item);
                        tra = go.transform;
                        grid_.transform.AddChild(tra, true);
                        // The click handler is wired only when a child is created; reused children
                        // keep the handler they already have.
                        go.GetComponent<Button>().onClick = OnFuncItemBtnClick;
                    }
                    index++;

                    // AddMissingComponent avoids stacking duplicate components on reused children.
                    tra.gameObject.AddMissingComponent<UIDragScrollView>();
                    NewYearFuncItem nyfi = tra.gameObject.AddMissingComponent<NewYearFuncItem>();
                    nyfi.SetData(datas[i]);
                    // The name carries the guide_id that OnFuncItemBtnClick and
                    // HandleAfterOpenView rely on.
                    tra.name = datas[i].guide_id.ToString();
                }
            }
        }

        //激活数量内超出的部分清除
        int count = grid_.transform.childCount;
        // Hides surplus children from the end: with 5 children and 3 entries, count goes 5→4 and
        // then 4→3, hiding children 4 and 3.
        while (index < count)
        {
            grid_.transform.GetChild(--count).gameObject.SetActive_EX(false);
        }

        grid_.Reposition();
    }



    private void OnFuncItemBtnClick(GameObject go)
    {
        uint id;
        // A name that does not parse as uint shows an error instead of selecting.
        if (uint.TryParse(go.name, out id))
        {
            if (!OpenLevelLimitManager.checkLeveByGuideLimitID((int)id, MeVo.instance.Level))
            {
                // Transform enumeration includes hidden children, so every other item is
                // deselected and its sub-view closed; for an id with no sub-view, OP does nothing.
                foreach (Transform item in grid_.transform)
                {
                    if (item.gameObject != go)
                    {
                        NewYearFuncItem nfi = item.GetComponent<NewYearFuncItem>();
                        nfi.SetSelectState(false);
                        OP(nfi.ID, false);
                    }
                }
                // Re-parents the marker under the clicked item with Vector3.down times half the
                // item's widget height, so a 60-high widget gives (0, -30, 0).
                go.transform.AddChild(go_funcMark.transform, true, Vector3.one, Vector3.down * go.GetComponent<UIWidget>().height * 0.5f);
                go.GetComponent<NewYearFuncItem>().SetSelectState(true);
                OP(id, true);
                // Recorded so DataUpdated can tell whether an expiring activity is the one on
                // show.
                curSelectView = id;
            }
        }
        else
        {
            Message.MessageManager.ShowError("数据异常");
        }
    }

    private void SetDefaultSelect()
    {
        // Picks only the first child, and only when it is active; ShowFuncList fills from index 0,
        // so the first child is active whenever any entry passed the filter.
        if (grid_.transform.childCount > 0)
        {
            GameObject go = grid_.transform.GetChild(0).gameObject;
            if (go.activeSelf)
            {
                OnFuncItemBtnClick(go);
            }
        }
    }
}

/// <summary>
/// Drives one list entry: it holds its SysFestival row, recolours its label when the selection
/// changes and toggles go_hhhd from the model's ShowTip.
/// </summary>
class NewYearFuncItem : MonoBehaviour
{
    private GameObject go_hhhd;
    private UILabel lab_name;
    private bool state;
    private SysFestival cfg;

    /// <summary>
    /// Returns 0 before SetData, which GetSubView treats as an unknown id.
    /// </summary>
    public uint ID { get { return cfg != null ? cfg.guide_id : 0; } }
    void Awake()
    {
        go_hhhd = transform.Find("go_hhhd").gameObject;
        lab_name = transform.Find("lab_name").GetComponent<UILabel>();
    }
    public void SetData(SysFestival cfg, bool state = false)
    {
        this.cfg = cfg;
        // Storing the opposite state makes SetSelectState see a change and write the label on the
        // first call: SetData(cfg) stores true and then applies false.
        this.state = !state;
        SetSelectState(state);
        CalcuteHHHD();
    }
    public void SetSelectState(bool state)
    {
        // The label is rewritten only when the state changes, with an NGUI colour tag prefixed to
        // cfg.name.
        if (state != this.state)
        {
            lab_name.text = (state ? "[bd682f]" : "[9f4720]") + cfg.name;
        }

        this.state = state;
    }

    //计算红点
    public void CalcuteHHHD()
    {
        go_hhhd.SetActive_EX(Singleton<NewYearActivityMode>.Instance.ShowTip(cfg.guide_id));
    }
}
