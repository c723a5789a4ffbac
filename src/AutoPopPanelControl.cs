/*
 * Collects panels to pop up automatically during a short window, then opens them one after
 * another. Begin starts collecting and makes sure the repeating timer from Init is running. Add
 * queues panels, one per pId, and only while collecting. On the second timer tick after Begin,
 * Show sorts the queue by each panel's SysAutoEjectUi order, schedules the openings and ends
 * collecting until the next Begin.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;
using com.game.data;

/// <summary>
/// the panel popup automaticly
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class AutoPopPanelControl : BaseControl<AutoPopPanelControl>
{
    public class PopPanel
    {
        public IView view;
        public int pId;
        public object param;
        public Action callback;
    }

    private int timerHandler;
    private bool begin = false;
    private int timer;
    private List<PopPanel> list = new List<PopPanel>();
    
    public void Init()
    {
        // Repeats the tick up to int.MaxValue times, one unit apart, with no initial delay. The
        // handle lets Clear cancel the timer and lets Begin check whether it still runs.
        timerHandler =vp_Timer.In(0f, Update_AutoPopPanelControl, int.MaxValue, 1);
    }

    public override void Clear()
    {
        list.Clear();
        begin = false;
        timer = 0;
        vp_Timer.CancelById(timerHandler);
        timerHandler = 0;
        base.Clear();
    }

    public void Begin()
    {
        if (timerHandler == 0 || !vp_Timer.Contains(timerHandler))
        {
            Init();
        }
        begin = true;
        timer = 0;
        list.Clear();
    }

    public bool Add(IView view, int pId,object param, Action callback)
    {
        if (begin)
        {
            // A second Add with the same pId is dropped but still returns true, the same as an
            // accepted one.
            if (list.Find(x => x.pId == pId) == null)
            {
                list.Add(new PopPanel {view = view, pId = pId, param = param, callback = callback});
            } 
            return true;
        }
        return false;
    }

    void Update_AutoPopPanelControl()
    {
        if (begin)
        {
            timer ++;
            if (timer >= 2)
            {
                Show();
                begin = false;
            }
        }
    }

    void Show()
    {
        if (list.Count > 0)
        {
            if (list.Count > 1)
            {
                list.Sort((x, y) =>
                {
                    SysAutoEjectUi data_x = BaseDataMgr.instance.GetDataById<SysAutoEjectUi>((uint)x.pId);
                    SysAutoEjectUi data_y = BaseDataMgr.instance.GetDataById<SysAutoEjectUi>((uint)y.pId);
                    return data_x.order < data_y.order ? -1 : 1;
                });
            }
            for (int i = 0; i < list.Count; ++i)
            {
                PopPanel pop = list[i];
                // Delays grow with sorted position: panels with orders 5, 1 and 3 open at 1, 2 and
                // 3 units in the order 1, 3, 5. Each closure keeps its own PopPanel, so clearing
                // the list below does not touch the scheduled calls. A view already open when its
                // turn comes is skipped together with its callback.
                vp_Timer.In(i + 1, () =>
                {
                    if (!pop.view.IsOpened)
                    {
                        pop.view.OpenView(pop.param);
                        if (pop.callback != null) pop.callback();
                    }
                });
            }
            list.Clear();
        }
    }
}
