/*
 * Shows the blood-activity panel inside the celebration window: a countdown to the end of the
 * activity and a sorted list of reward rows. It is opened and closed as a child panel by
 * NewServerCelebrationView. It refreshes the countdown about once a second and rebuilds the rows
 * whenever the activity model reports update code 18.
 */
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.module.test;
using System;

public class NewServerCelebration_BloodView : BaseView<NewServerCelebration_BloodView>
{
    UITexture tex_title;
    UILabel lab_endTime;
    GameObject temp_goodsItem;
    GameObject temp_;
    GameObject go_list;
    UIScrollView sv_;
    UIGrid grid_;

    float timer;
    #region 动态设置

    public override int panelID
    {
        get
        {
            return (int)EViewType.NewServerCelebrationView_Blood;
        }
    }

    protected override void Init()
    {
        base.Init();

        tex_title = FindInChild<UITexture>("tex_title");
        lab_endTime = FindInChild<UILabel>("time/lab_endTime");
        temp_goodsItem = FindChild("temp_goodsItem");
        temp_ = FindChild("temp_");
        go_list = FindChild("go_list");
        sv_ = FindInChild<UIScrollView>("go_list/sv_");
        grid_ = FindInChild<UIGrid>("go_list/sv_/grid_");

        // Dragging is turned off when the content fits the view, and rows are spaced 98 units
        // apart in the grid.
        sv_.disableDragIfFits = true;
        grid_.cellHeight = 98;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // The one-second countdown timer restarts from the moment the panel opens.
        timer = Time.realtimeSinceStartup;

        ShowCD();
        ShowList();
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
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
        // This reacts to code 18 from any sender and rebuilds the rows while keeping the current
        // scroll position.
        if (code == 18)
        {
            ShowList(false);
        }
    }
    #endregion

    void ShowCD()
    {
        // The remaining time for this panel's own id is formatted as days, hours, minutes and
        // seconds.
        int t = Singleton<NewServerActivityMode>.Instance.CD((uint)panelID);
        lab_endTime.text = TimeUtil.GetTimeDdHhmmss(t);
    }
         
    public override void Update()
    {
        base.Update();
        // For example, with timer=5.0, the countdown redraws on the first frame after 6.0 and then
        // stores that frame's time.
        if (Time.realtimeSinceStartup - 1 > timer)
        {
            timer = Time.realtimeSinceStartup;
            ShowCD();
        }
    }

    void ShowList(bool restSV = true)
    {
        if (restSV)
            ExtendUtils._Reset_(sv_, Vector3.zero);

        int i = 0;
        var list = Singleton<NewServerActivityMode>.Instance.GetBloodList();
        if (list != null)
        {
            // This sorts the returned list in place. When either entry is in the Received state,
            // entries are ordered by numeric state and then by id; otherwise they are ordered by
            // id alone.
            list.Sort((PCustomDataType.PActBlood x, PCustomDataType.PActBlood y) => {
                if (x.state == (int)BloodAwardState.Received || y.state == (int)BloodAwardState.Received)
                {//已领取的最后面
                    if (x.state < y.state) return -1;
                    if (x.state > y.state) return 1;
                    if (x.id < y.id) return -1;
                    if (x.id > y.id) return 1;
                    return 0;
                }
                if (x.id < y.id) return -1;
                if (x.id > y.id) return 1;
                return 0;
            });
            foreach (var data in list)
            {
                Transform trans;
                if (i < grid_.transform.childCount)
                {
                    trans = grid_.transform.GetChild(i);
                    ExtendUtils.SetActive_EX(trans.gameObject, true);
                }
                else
                {
                    // A new row is cloned from the row template only when there are more entries
                    // than pooled children. Each row then gets temp_goodsItem to clone its own
                    // reward icons from.
                    GameObject go = GameObject.Instantiate<GameObject>(temp_);
                    trans = go.transform;
                    UtilsHelper.AddChild(grid_.transform, trans, true);
                }
                ++i;
                BloodAwardItem c = NGUITools.AddMissingComponent<BloodAwardItem>(trans.gameObject);
                c.SetData(data, temp_goodsItem);
            }
        }

        // Rows beyond the current entry count are hidden from the end rather than destroyed, so
        // they can be reused on the next rebuild.
        int j = grid_.transform.childCount;
        while (i < j)
        {
            ExtendUtils.SetActive_EX(grid_.transform.GetChild(--j).gameObject, false);
        }
        grid_.Reposition();
    }
}
