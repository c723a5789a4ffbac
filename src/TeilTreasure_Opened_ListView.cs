/*
 * Lists every SysTeilTreasure row in a scroll view with its score, completion count and an action
 * button. ShowList reloads the table and moves the entries whose completion info has type > 0 to
 * the front, keeping their order. It then gives the count to a GFLoader, which calls OnItemShow
 * for each index to fill in a row. When TeilTreasureModel raises code 255, the list refreshes
 * without resetting the scroll position. The button either sends Request_165_5 for the entry or
 * opens its guide target and closes TeilTreasureView.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
using com.game.module.Experience;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;

public class TeilTreasure_Opened_ListView : BaseView<TeilTreasure_Opened_ListView>
{
    UILabel lab_desc;
    GameObject temp_;
    UIScrollView sv_;
    UIGrid grid_;
    /// <summary>
    /// Holds the entries in display order; OnItemShow indexes into it, and it is cleared to null on
    /// close.
    /// </summary>
    List<SysTeilTreasure> cacheList;


    public override bool IsLazyUI { get { return true; } }

    protected override void Init()
    {
        base.Init();
        lab_desc = FindInChild<UILabel>("lab_desc");
        temp_ = FindChild("temp_");
        sv_ = FindInChild<UIScrollView>("list/sv_");
        grid_ = FindInChild<UIGrid>("list/sv_/grid_");
        // Fixed row spacing used when the grid lays out rows.
        grid_.cellHeight = 114;
    }
    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        lab_desc.text = "[c5c5c3]宝藏开启后[39dc28]7天4点[-]重置";
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        ShowList();
    }

    protected override void HandleBeforeCloseView()
    {
        cacheList = null;
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();

        // Paired with the unsubscribe in CancelUpdateHandler so that a closed view stops reacting.
        Singleton<TeilTreasureModel>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<TeilTreasureModel>.Instance.dataUpdated -= DataUpdated;

        base.CancelUpdateHandler();
    }


    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);

        // Code 255 rebuilds the rows but keeps the current scroll position.
        if (code == 255)
        {
            ShowList(false);
        }
    }

    void ShowList(bool resetSV = true)
    {
        if (resetSV)
            ExtendUtils._Reset_(sv_);
        cacheList = BaseDataMgr.instance.GetDataListByType<SysTeilTreasure>();

        // Reordering is skipped when the table is null or has only one entry.
        if (cacheList != null && cacheList.Count > 1)
        {
            List<SysTeilTreasure> havedList = new List<SysTeilTreasure>();
            foreach (SysTeilTreasure vo in cacheList)
            {
                PCustomDataType.PKvt _vo = Singleton<TeilTreasureModel>.Instance.GetCompleteTimesInfo(vo.id);
                if (null != _vo && _vo.type > 0)
                {
                    havedList.Add(vo);
                }
            }
            // Flagged entries are removed and then inserted at index 0 in reverse, so their order
            // is kept. For example, A,B,C,D with B and D flagged becomes A,C, then D,A,C, then
            // B,D,A,C.
            foreach (SysTeilTreasure vo in havedList)
            {
                cacheList.Remove(vo);
            }
            for (int i = havedList.Count - 1; i >= 0; i--)
            {
                cacheList.Insert(0, havedList[i]);
            }
        }

        // A null table gives a count of 0, so no rows are built.
        ExtendUtils.BuildGFLoader(grid_.gameObject, temp_, cacheList != null ? cacheList.Count : 0, 0, grid_.maxPerLine, OnItemShow).Boot();
    }
    private void OnItemShow(GameObject go, int index, int fristIndex, bool reposition)
    {
        if (reposition)
        {
            this.grid_.Reposition();
        }
        if (this.cacheList != null)
        {
            SysTeilTreasure cfg = this.cacheList[index];
            NGUITools.FindInChild<UILabel>(go, "lab_k").text = cfg.desc;
            PCustomDataType.PKvt info = Singleton<TeilTreasureModel>.Instance.GetCompleteTimesInfo(cfg.id);
            // The completion count is info.val, or 0 when the model has no info for this id.
            NGUITools.FindInChild<UILabel>(go, "lab_v").text = string.Format("[f8dbaa]积分:{0}/次\n[39dc28]已完成{1}次", cfg.score, info != null ? info.val : 0);
            SysGuideLimitVo guidelimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(cfg.turning);
            // The icon comes from the SysGuideLimitVo row keyed by cfg.turning; an empty sprite
            // name is used when that row is missing.
            NGUITools.FindInChild<UISprite>(go, "sp_icon").SetCommon(guidelimitVo != null ? guidelimitVo.show_icon : string.Empty);
            Button btn = NGUITools.FindInChild<Button>(go, "btn_go");
            btn.label.text = info != null ? (info.type > 0 ? "领取" : "参加") : "参加";
            // The same condition as the label sets both button sprites and shows the hhhd child.
            bool _isget = info != null && info.type > 0;
            btn.background.spriteName = _isget ? "btn_main3" : "btn_main2";
            btn.highLight.spriteName = _isget ? "btn_main3" : "btn_main2";
            btn.FindChild("hhhd").SetActive_EX(_isget);
            // The handler captures info and cfg from the time the row was filled. Assigning it
            // replaces any earlier handler when the row is reused.
            btn.onClick = o =>
            {
                if (info != null && info.type > 0)
                {
                    Singleton<TeilTreasureControl>.Instance.Request_165_5(cfg.id);
                }
                else
                {
                    UIGuideConst.openByUIGuideID2((int)cfg.turning);
                    Singleton<TeilTreasureView>.Instance.CloseView();
                }
            };
        }
        else
        {
            // Without cached data the row is hidden.
            go.SetActive_EX(false);
        }

    }
}
