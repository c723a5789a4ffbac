/*
 * Shows a ranking panel. Init caches the grids and labels and wires the main toggles, the
 * sub-toggles and the button on the first grid child. Switching a toggle on sends a rank request
 * whose code is chosen by the toggle's name. When the model raises dataUpdatedWithParam,
 * DataUpdateWithParam sets the column headers, fills the right grid with one TopListItem per entry
 * sorted by pos, and shows the player's own row. The first grid child shows or hides the subType
 * group and shifts the other main toggles by 140 units to match.
 */
using System.Collections.Generic;
using System.Linq;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Chat;
using PCustomDataType;
using Proto;
using UnityEngine;

/// <summary>
/// 已作废啊 RankView
/// </summary>
[System.Obsolete("已作废啊 RankView")]
[XLua.Hotfix]
public class TopListView : BaseView<TopListView>
{
    private UIGrid m_grid;
    private UIGrid m_rightGrid;
    private GameObject m_prefab;
    private UIScrollView m_scrollView;
    private UIScrollView m_leftScrollView;
    /// <summary>
    /// Holds the sub-toggles. Init hides it, and its activeSelf is the expanded flag that
    /// ChangeTogPosition checks and flips.
    /// </summary>
    private GameObject m_subType;
    private UILabel m_label1;
    private UILabel m_label2;
    private UILabel m_label3;
    private UILabel m_label4;
    private UILabel m_mylabel1;
    private UILabel m_mylabel2;
    private UILabel m_mylabel3;
    private UILabel m_mylabel4;
    private UILabel m_nonelabel;
    private List<UIToggle> m_togs = new List<UIToggle>();
    private List<UIToggle> m_subtogs = new List<UIToggle>();
    /// <summary>
    /// Shown only when the player's own entry is in the received list. Its child labels take the
    /// name, the two content values and the rank.
    /// </summary>
    private GameObject m_myRankActive;
    /// <summary>
    /// Shown instead of m_myRankActive when the player has no entry.
    /// </summary>
    private GameObject m_myRankOut;
    /// <summary>
    /// Used in place of the numeric Label (3) when pos is 3 or less.
    /// </summary>
    private UISprite m_myRankIcon;
    public override string url
    {
        get { return "UI/TopList/TopListView.assetbundle"; }
    }

    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.NORMAL; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    public override bool IsShowMoney
    {
        get { return true; }
    }

    protected override void Init()
    {
        base.Init();
        m_myRankActive = FindChild("overview/my/not_active");
        m_myRankOut = FindChild("overview/my/active");
        m_subType = FindChild("overview/itemKindView/subType");
        m_subType.SetActive(false);
        m_grid = FindInChild<UIGrid>("overview/itemKindView/grid");
        m_rightGrid = FindInChild<UIGrid>("overview/right/grid");
        // The first child of the right grid is the template row. It must exist, or GetChild(0)
        // throws.
        m_prefab = m_rightGrid.transform.GetChild(0).gameObject;
        m_myRankIcon = FindInChild<UISprite>("overview/my/not_active/rank_icon");
        FindInChild<Button>("btn_close").onClick = obj => { CloseView(); };
        m_scrollView = FindInChild<UIScrollView>("overview/right");
        m_leftScrollView = FindInChild<UIScrollView>("overview/itemKindView");
        // Starts at 1 because child 0 is the expander button wired below. Each toggle's index in
        // m_togs is therefore one less than its child index.
        for (int i = 1; i < m_grid.transform.childCount; ++i)
        {
            m_togs.Add(m_grid.transform.GetChild(i).GetComponent<UIToggle>());
            m_togs[i - 1].onStateChange = OnTogStateChange;
        }
        // This is the same object as m_subType, looked up again by path.
        var subObj = FindChild("overview/itemKindView/subType");
        for (int i = 0; i < subObj.transform.childCount; i++)
        {
            var tog = subObj.transform.GetChild(i).GetComponent<UIToggle>();
            //防止子类有特效的情况
            if (tog == null)
                continue;
            m_subtogs.Add(tog);
            tog.onStateChange = OnSubTogStateChange;
        }
        // Child 0 of the main grid flips the sub-type group instead of sending a request.
        m_grid.transform.GetChild(0).GetComponent<Button>().onClick = OnMainPageClick;
        m_label1 = FindInChild<UILabel>("overview/bg/titleDesc/lab1");
        m_label2 = FindInChild<UILabel>("overview/bg/titleDesc/lab2");
        m_label3 = FindInChild<UILabel>("overview/bg/titleDesc/lab3");
        m_label4 = FindInChild<UILabel>("overview/bg/titleDesc/lab4");
        m_mylabel1 = FindInChild<UILabel>("overview/my/Label");
        m_mylabel2 = FindInChild<UILabel>("overview/bg/neikuang/Label (1)");
        m_mylabel3 = FindInChild<UILabel>("overview/bg/neikuang/Label (2)");
        m_mylabel4 = FindInChild<UILabel>("overview/bg/neikuang/Label (3)");
        m_nonelabel = FindInChild<UILabel>("overview/bg/neikuang/Label (4)");
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // Subscribes to the model singleton. CancelUpdateHandler removes the same delegate, so the
        // two must stay matched.
        TopListModel.Instance.dataUpdatedWithParam += DataUpdateWithParam;
    }

    /// <summary>
    /// GetLabelName must return at least two strings, one for each of the third and fourth headers.
    /// param is cast straight to RankInfoMsg_20_1, so any other type throws InvalidCastException.
    /// </summary>
    void DataUpdateWithParam(object sender, int code, object param)
    {
        List<string> label = TopListModel.Instance.GetLabelName(code);
        m_label3.text = label[0];
        m_label4.text = label[1];
        UpdateRankList((RankInfoMsg_20_1)param);
        UpdateMyRank((RankInfoMsg_20_1)param);
    }

    void UpdateRankList(RankInfoMsg_20_1 msg20_1)
    {
        // OrderBy builds a sorted copy, so msg20_1.info itself keeps the order it arrived in.
        List<PRank> rankList = msg20_1.info.OrderBy(g => g.pos).ToList();
        // Gets row objects built from the template row, sized to the entry count.
        List<GameObject> rightItemlist = VoUtils.GetGameObjList(m_rightGrid, m_prefab, msg20_1.info.Count, true);
        for (int i = 0; i < rightItemlist.Count; i++)
        {
            // Each new TopListItem reassigns the row button's onClick, so a click always targets
            // the entry set most recently.
            TopListItem item = new TopListItem(rightItemlist[i]);
            item.SetData(rankList[i], msg20_1.type);
        }
        // Returns the list to its start so the new ranking is seen from the first row.
        m_scrollView.ResetPosition();
    }

    protected override void HandleAfterOpenView()
    {
        // After a 0.01 s delay, passes the current activeSelf. Trace: Init left subType hidden, so
        // false matches, the group opens and the toggles move down 140. If a click flips the group
        // first, the stale false no longer matches and the call does nothing.
        vp_Timer.In(0.01f, () => { ChangeTogPosition(m_subType.activeSelf); });
    }

    void UpdateMyRank(RankInfoMsg_20_1 msg20_1)
    {
        // Matches on userid against MeVo.instance.Id. The result is null when the player is not in
        // this list.
        PRank vo = msg20_1.info.Find(g => g.userid == MeVo.instance.Id);
        m_myRankActive.SetActive(vo != null);
        m_myRankOut.SetActive(vo == null);
        if (vo != null)
        {
            // GetLabelContent must return at least two values. Label receives the player's name.
            List<string> conten = TopListModel.Instance.GetLabelContent(msg20_1.type, vo); NGUITools.FindInChild<UILabel>(m_myRankActive, "Label").text = vo.name.ToString();
            NGUITools.FindInChild<UILabel>(m_myRankActive, "Label (1)").text = conten[0];
            NGUITools.FindInChild<UILabel>(m_myRankActive, "Label (2)").text = conten[1];
            // The rank label and the icon are exclusive. For example, pos 2 shows the GetRankName
            // sprite and pos 7 shows the text "7".
            NGUITools.SetActive(NGUITools.FindInChild<UILabel>(m_myRankActive, "Label (3)"), vo.pos > 3);
            NGUITools.SetActive(m_myRankIcon, vo.pos <= 3);
            if (vo.pos <= 3)
            {
                m_myRankIcon.spriteName = TopListModel.Instance.GetRankName(vo.pos);
            }
            else
            {
                NGUITools.FindInChild<UILabel>(m_myRankActive, "Label (3)").text = vo.pos.ToString();
            }
        }
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        TopListModel.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
    }

    /// <summary>
    /// Acts only when a toggle turns on, identified by UIToggle.current's name. Names not listed
    /// send nothing.
    /// </summary>
    void OnSubTogStateChange(bool state)
    {
        if (state)
        {
            if (UIToggle.current.name == "zh_zl")
            {
                TopListControl.Instance.GetRankInfo(30002);
            }
            else if (UIToggle.current.name == "zs_zl")
            {
                TopListControl.Instance.GetRankInfo(30003);
            }
            else if (UIToggle.current.name == "fs_zl")
            {
                TopListControl.Instance.GetRankInfo(30004);
            }
            else if (UIToggle.current.name == "gjs_zl")
            {
                TopListControl.Instance.GetRankInfo(30007);
            }
        }
    }

    /// <summary>
    /// Passing the current activeSelf always passes ChangeTogPosition's match check, so each click
    /// flips the group while the view is open.
    /// </summary>
    void OnMainPageClick(GameObject obj)
    {
        ChangeTogPosition(m_subType.activeSelf);
    }

    /// <summary>
    /// The zhanli toggle returns without a request. Each other listed name sends its own fixed rank
    /// code.
    /// </summary>
    void OnTogStateChange(bool state)
    {
        if (state)
        {
            if (UIToggle.current.name == "zhanli")
            {
                return;
            }
            if (UIToggle.current.name == "dengji")
            {
                TopListControl.Instance.GetRankInfo(30001);
            }
            else if (UIToggle.current.name == "jineng")
            {
                TopListControl.Instance.GetRankInfo(30006);
            }
            else if (UIToggle.current.name == "chongwu")
            {
                TopListControl.Instance.GetRankInfo(30021);
            }
            else if (UIToggle.current.name == "yuyi")
            {
                TopListControl.Instance.GetRankInfo(30022);
            }
            else if (UIToggle.current.name == "zuoqi")
            {
                TopListControl.Instance.GetRankInfo(30023);
            }
            else if (UIToggle.current.name == "jiazu")
            {
                TopListControl.Instance.GetRankInfo(30031);
            }
        }
    }

    /// <summary>
    /// Rotates the tog's obj/arrow child to 0 degrees when state is true and to 180 degrees
    /// otherwise.
    /// </summary>
    void ChangeTogArrow(GameObject tog, bool state)
    {
        if (state)
        {
            NGUITools.FindChild(tog, "obj/arrow").transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            NGUITools.FindChild(tog, "obj/arrow").transform.localEulerAngles = new Vector3(0, 0, 180);
        }
    }

    /// <summary>
    /// Ignores calls made before the view is open. It also ignores calls whose curState no longer
    /// matches the group's visibility, so a late or repeated call cannot shift the toggles twice.
    /// </summary>
    void ChangeTogPosition(bool curState)
    {
        if (IsOpened == false) return;
        if (curState != m_subType.activeSelf) return;
        m_subType.SetActive(!curState);
        ChangeState(curState);
    }

    /// <summary>
    /// A true curState means the group was open and is closing, so every main toggle after child 0
    /// moves up 140. A false curState moves them down 140 to make room. Child 0 stays where it is.
    /// </summary>
    void ChangeState(bool curState)
    {
        for (int i = 1; i < m_grid.transform.childCount; ++i)
        {
            if (curState)
            {
                m_grid.transform.GetChild(i).transform.localPosition += new Vector3(0, 140, 0);
                // On the closing path only, the grid is repositioned and flagged to reposition
                // again. Both calls run once per child inside the loop.
                m_grid.Reposition();
                m_grid.repositionNow = true;
            }
            else { m_grid.transform.GetChild(i).transform.localPosition -= new Vector3(0, 140, 0); }
        }
        // Resets the left scroll view so it fits the changed toggle layout.
        m_leftScrollView.ResetPosition();
    }
}

/// <summary>
/// Wraps one ranking row. It caches the row's labels, icon and bg button, and keeps the role id of
/// the entry set last so a click can request that role's info.
/// </summary>
[XLua.Hotfix]
public class TopListItem
{
    private UILabel m_name;
    private UILabel m_rankTxt;
    private UILabel label_1;
    private UILabel label_2;
    private UISprite m_rankIcon;
    private Button m_button;
    /// <summary>
    /// Stays 0 until SetData runs. A click treats 0 as having no target.
    /// </summary>
    private ulong m_roleID;

    public TopListItem(GameObject obj)
    {
        m_name = NGUITools.FindInChild<UILabel>(obj, "Label");
        m_rankTxt = NGUITools.FindInChild<UILabel>(obj, "rank_txt");
        m_rankIcon = NGUITools.FindInChild<UISprite>(obj, "rank_icon");
        label_1 = NGUITools.FindInChild<UILabel>(obj, "Label1");
        label_2 = NGUITools.FindInChild<UILabel>(obj, "Label2");
        m_button = NGUITools.FindInChild<Button>(obj, "bg");
        m_button.onClick = OnSeachBtnClick;
    }

    void OnSeachBtnClick(GameObject go)
    {
        if (m_roleID == 0)
        {
            return;
        }
        ChatMode.Instance.requestChatRoleInfo(m_roleID, 2);
    }

    public void SetData(PRank rankInfo, uint type)
    {
        m_roleID = rankInfo.userid;
        m_name.text = rankInfo.name;//玩家名字
        // Same split as the player's own row: pos 3 or less shows the icon, and a higher pos shows
        // the number.
        NGUITools.SetActive(m_rankTxt, rankInfo.pos > 3);
        NGUITools.SetActive(m_rankIcon, rankInfo.pos <= 3);
        if (rankInfo.pos <= 3)
        {
            m_rankIcon.spriteName = TopListModel.Instance.GetRankName(rankInfo.pos);
        }
        else
        {
            m_rankTxt.text = rankInfo.pos.ToString();//玩家排名
        }
        // type is cast to int for GetLabelContent, which must return at least two strings.
        List<string> labels = TopListModel.Instance.GetLabelContent((int)type, rankInfo);
        label_1.text = labels[0];
        label_2.text = labels[1];
    }
}
