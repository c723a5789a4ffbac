/*
 * All data comes from NewYearActivityMode. ShowInfo draws the cached state on open, and the reply
 * to RequestRobberInfo later raises UPDATE_ROBBER_INFO, which redraws it. Update runs a one-second
 * realtime timer that redraws only the two countdowns, so the progress and rewards change only on
 * that update code. Countdowns are absolute server timestamps minus the current server time.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.utils;
using Com.Game.Module.Activity;
using UnityEngine;

/// <summary>
/// New Year thief hunt page (hub entry 469): the current task's progress, the time until the next
/// thief and until the event ends, and the rewards the current task drops. Opening the page asks
/// the server for the latest state.
/// </summary>
public class NewYearRobber : BaseView<NewYearRobber>
{
    private UILabel lab_endTime;
    private UILabel lab_nextTime;
    private UILabel lab_progress;
    private GameObject go_finish;
    private UIGrid grid_award;
    private GameObject temp_goodsItem;

    /// <summary>
    /// This holds the realtime of the last countdown redraw, and Update compares against it.
    /// </summary>
    private float timer;

    public override bool IsLazyUI { get { return true; } }

    public override int panelID { get { return (int)NewYearActivityMode.HHHD_List.GIFT_ROBBER; } }

    protected override void Init()
    {
        base.Init();
        lab_endTime = FindInChild<UILabel>("time/lab_endTime");
        lab_nextTime = FindInChild<UILabel>("lab_nextTime");
        lab_progress = FindInChild<UILabel>("lab_progress");
        go_finish = FindChild("go_finish");
        grid_award = FindInChild<UIGrid>("award/grid_award");
        temp_goodsItem = FindChild("award/temp_goodsItem");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // The timer is reset on open, so the first tick comes about a second after the initial
        // draw.
        timer = Time.realtimeSinceStartup;
        ShowInfo();
        // Cached values stay visible until the reply's update code redraws them.
        Singleton<NewYearActivityControl>.Instance.RequestRobberInfo();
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
        // The sender is not checked, so any dataUpdated carrying this code redraws the page.
        if (code == NewYearActivityMode.UPDATE_ROBBER_INFO)
        {
            ShowInfo();
        }
    }

    public override void Update()
    {
        base.Update();
        // This fires once more than a second has passed. realtimeSinceStartup keeps advancing when
        // Time.timeScale is 0, so the countdowns still tick.
        if (Time.realtimeSinceStartup - 1f > timer)
        {
            timer = Time.realtimeSinceStartup;
            ShowTimes();
        }
    }

    private void ShowTimes()
    {
        NewYearActivityMode mode = Singleton<NewYearActivityMode>.Instance;
        int now = ServerTime.Instance.Timestamp;
        // Values below zero are clamped. For example, end 1000 with now 1200 gives -200, which
        // displays as zero.
        int end = (int)mode.robberEndTime - now;
        int next = (int)mode.robberNextTime - now;
        lab_endTime.text = TimeUtil.GetTimeDdHhmmss(end > 0 ? end : 0);
        lab_nextTime.text = TimeUtil.GetTimeDdHhmmss(next > 0 ? next : 0);
    }

    private void ShowInfo()
    {
        NewYearActivityMode mode = Singleton<NewYearActivityMode>.Instance;
        ShowTimes();
        lab_progress.text = string.Format("{0}/{1}", mode.nowCount, mode.maxCount);
        // The finished mark needs a task id other than 0 as well as a finished task.
        go_finish.SetActive_EX(mode.taskId != 0 && mode.RobberTaskIsFinish);

        // The drop's rows are [goodsId, count, ...]; the task's config is looked up only while the
        // hunt is open.
        uint[][] drops = mode.RobberIsOpen ? BaseDataMgr.instance.GetDropItems(mode.GetCurTaskDropId(), true) : null;
        // When the hunt is closed, drops is null and count is 0, so no reward rows are filled.
        int count = drops != null ? drops.Length : 0;
        // drops is indexed with the same i, so the returned list must not hold more items than
        // count.
        List<GameObject> list = grid_award.GetGameObjList(temp_goodsItem, count, true);
        for (int i = 0; i < list.Count; i++)
        {
            ItemContainer c = list[i].AddMissingComponent<ItemContainer>();
            c.initContainer();
            c.setGoods(drops[i][0], 0, true);
            // A number shows only when the row has a second value other than 1. Rows with one
            // value, or with a count of 1, show none.
            c.labelNumber.text = drops[i].Length > 1 && drops[i][1] != 1 ? drops[i][1].ToString() : string.Empty;
            c.updateGoodsSprite();
            c.setTipsActive(true);
        }
    }
}
