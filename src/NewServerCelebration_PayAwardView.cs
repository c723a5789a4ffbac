/*
 * Shows the top-up reward panel: an activity countdown, a description with the start and end
 * dates, and a scrolling list of reward tiers from NewServerActivityMode.GetPayGiftInfo(). Opening
 * resets the scroll and draws both the description and the list. Data-update events redraw only
 * the list and keep the scroll. Each tier row gets a PayGiftItem component, which receives the
 * whole activity info, its own entry and the goods template.
 */
using System;
using com.game.module.test;
using com.game.utils;

using UnityEngine;

/// <summary>
/// 七日庆典，充值界面
/// </summary>
public class NewServerCelebration_PayAwardView : BaseView<NewServerCelebration_PayAwardView>
{
    #region Model auto generate

    //此区域播管理, 酌情修改, 重新生成ModelClassPanel 
    private UILabel lab_endTime;
    private GameObject go_markRoot;
    private GameObject go_itemMark;
    private GameObject go_T;
    private UITexture tex_;
    private UILabel lab_desc;
    private GameObject go_bg;
    /// <summary>
    /// Goods template passed to every PayGiftItem, which presumably uses it to build its reward
    /// icons.
    /// </summary>
    private GameObject temp_goodsItem;
    private GameObject temp_item;
    private UIScrollView sv_;
    private UIGrid grid_;

    //此区域播管理, 酌情修改, 重新生成ModelClassPanel

    public override int panelID
    {
        get
        {
            return 486;
        }
    }

    protected override void Init()
    {
        base.Init();

        //此区域播管理, 酌情修改, 重新生成FindChild_Auto
        lab_endTime = FindInChild<UILabel>("time/lab_endTime");
        go_markRoot = FindChild("go_markRoot");
        go_itemMark = FindChild("go_markRoot/go_itemMark");
        go_T = FindChild("go_T");
        tex_ = FindInChild<UITexture>("go_T/tex_");
        lab_desc = FindInChild<UILabel>("go_T/lab_desc");
        go_bg = FindChild("go_bg");
        temp_goodsItem = FindChild("list/temp_goodsItem");
        temp_item = FindChild("list/temp_item");
        sv_ = FindInChild<UIScrollView>("list/sv_");
        grid_ = FindInChild<UIGrid>("list/sv_/grid_");
        //此区域播管理, 酌情修改, 重新生成FindChild_Auto
    }

    #endregion

    #region 逻辑层

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        timer = Time.realtimeSinceStartup;
        // 显示CD
        ShowCD();
        PCustomDataType.PPayActivityInfo activityData = Singleton<NewServerActivityMode>.Instance.GetPayGiftInfo();
        ShowDesc(activityData);
        ShowList(activityData,true);
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
    }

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
        
        // Only this update code triggers a redraw. Passing false keeps the scroll position, so
        // claiming a tier does not jump the list.
        if (code == 19)
        {
            var info = Singleton<NewServerActivityMode>.Instance.GetPayGiftInfo();
            ShowList(info, false);
        }
    }
    /// <summary>
    /// Realtime stamp of the last countdown redraw; Update refreshes the countdown once more than a
    /// second has passed.
    /// </summary>
    private float timer;
    private void ShowCD()
    {
        int cd = Singleton<NewServerActivityMode>.Instance.CD((uint)panelID);
        lab_endTime.text = TimeUtil.GetTimeDdHhmmss(cd);
    }

    public override void Update()
    {
        base.Update();
        if (Time.realtimeSinceStartup - 1f > timer)
        {
            timer = Time.realtimeSinceStartup;
            // 每秒更新cd显示
            ShowCD();
        }
    }
    private void ShowDesc(PCustomDataType.PPayActivityInfo list)
    {
        // Without activity data, the description is blanked.
        if (list == null)
        {
            lab_desc.text = string.Empty;
            return;
        }
        string start = TimeUtil.GetTimeMMDD(list.startTime);
        string end = TimeUtil.GetTimeMMDD(list.endTime);
        // The two colour tags wrap the labels; {1} is reused for both headings, each closed by
        // [-].
        lab_desc.text = string.Format("{0}{1}活动时间:[-]{2}-----{3}\n\n{1}活动说明:[-]{4}", "[62432b]", "[96612b]", start, end, list.desc);
    }
    /// <summary>
    /// Sorts list.data in place, then lays out one row per tier, reusing grid_ children by index
    /// and cloning temp_item when more are needed.
    /// </summary>
    private void ShowList(PCustomDataType.PPayActivityInfo list, bool restSV = true)
    {
        if (restSV)
        {
            ExtendUtils._Reset_(sv_);
        }
        int siblindIndex = 0;
        if (list != null && list.data != null)
        {
            list.data.Sort((x, y) =>
            {
                // Two unclaimed tiers (state other than 2) compare by index alone. If either is
                // claimed, tiers compare by state and then index, so claimed tiers sink below the
                // rest. Example: (state 1, index 3) comes before (state 2, index 1).
                if (x.state != 2 && y.state != 2)
                {
                    if (x.index < y.index)
                        return -1;
                    else if (x.index > y.index)
                        return 1;
                    else
                        return 0;
                }
                else
                {
                    if (x.state < y.state)
                        return -1;
                    else if (x.state > y.state)
                        return 1;
                    else
                    {
                        if (x.index < y.index)
                            return -1;
                        else if (x.index > y.index)
                            return 1;
                        else
                            return 0;
                    }
                }
            });
            for (int i = 0; i < list.data.Count; i++)
            {
                Transform item_tr = null;
                if (siblindIndex < grid_.transform.childCount)
                {
                    item_tr = grid_.transform.GetChild(siblindIndex);
                    item_tr.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject itemGo = UnityEngine.Object.Instantiate(temp_item);
                    item_tr = itemGo.transform;
                    UtilsHelper.AddChild(grid_.transform, item_tr);
                }
                siblindIndex++;
                // Rows are named by tier index, not by list position.
                item_tr.name = list.data[i].index.ToString();
                PayGiftItem itemView = item_tr.gameObject.AddMissingComponent<PayGiftItem>();
                itemView.SetData(list, list.data[i], temp_goodsItem);
            }
        }
        // Hides leftover rows, counting down from the last child to the first unused index.
        for (int i = siblindIndex, imax = grid_.transform.childCount; i < imax; )
        {
            grid_.transform.GetChild(imax = imax - 1).gameObject.SetActive_EX(false);
        }
        grid_.Reposition();
    }

    #endregion
}
