/*
 * Draws one of two tier lists from NewYearActivityMode, chosen by curId: the spending info when
 * curId is GIFT_CONSUME, otherwise the pay info. OpenView(id) sets curId first, so
 * HandleAfterOpenView and panelID see the chosen entry, and a view that is already open switches
 * pages in place. A full redraw resets the scroll view, a dataUpdated redraw keeps it, and Update
 * re-reads the countdown about once a second. Tier rows are pooled grid children, reused by
 * position and hidden when not needed.
 */
using com.game.module.test;
using com.game.utils;
using com.game.module.SystemData;
using Com.Game.Module.Activity;
using UnityEngine;

/// <summary>
/// New Year pay reward page. It serves two hub entries: 473 shows the recharge total rewards and
/// 472 the spending total rewards, one row per tier, with a countdown to the activity's end.
/// </summary>
public class NewYear_PayAwardView : BaseView<NewYear_PayAwardView>
{
    private UILabel lab_endTime;
    private UILabel lab_desc;
    private GameObject temp_goodsItem;
    private GameObject temp_item;
    private UIScrollView sv_;
    private UIGrid grid_;

    /// <summary>
    /// The hub entry on show, 473 (recharge) or 472 (spending).
    /// </summary>
    private uint curId = (uint)NewYearActivityMode.HHHD_List.GIFT_PAY;
    /// <summary>
    /// Real-time stamp of the last countdown refresh; Update compares it with
    /// Time.realtimeSinceStartup.
    /// </summary>
    private float timer;

    public override bool IsLazyUI { get { return true; } }

    /// <summary>
    /// Follows curId, so the panel the view reports changes with each OpenView(id).
    /// </summary>
    public override int panelID { get { return (int)curId; } }

    protected override void Init()
    {
        base.Init();
        lab_endTime = FindInChild<UILabel>("time/lab_endTime");
        lab_desc = FindInChild<UILabel>("lab_desc");
        temp_goodsItem = FindChild("list/temp_goodsItem");
        temp_item = FindChild("list/temp_item");
        sv_ = FindInChild<UIScrollView>("list/sv_");
        grid_ = FindInChild<UIGrid>("list/sv_/grid_");
    }

    public void OpenView(uint id)
    {
        // Set before opening so that the first ShowInfo, run from HandleAfterOpenView, reads the
        // right info.
        curId = id;
        if (IsOpened)
        {
            // Already open on the other entry: switch the page in place.
            ShowInfo(true);
        }
        else
        {
            OpenView();
        }
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        timer = Time.realtimeSinceStartup;
        // Passing true makes ShowList reset sv_ before it fills a fresh list.
        ShowInfo(true);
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
        // Each code refreshes only the page it belongs to, keeping the scroll position.
        if ((code == NewYearActivityMode.UPDATE_Pay_Gift_Info && curId == (uint)NewYearActivityMode.HHHD_List.GIFT_PAY)
            || (code == NewYearActivityMode.UPDATA_Consume_Gift_Info && curId == (uint)NewYearActivityMode.HHHD_List.GIFT_CONSUME))
        {
            ShowInfo(false);
        }
    }

    public override void Update()
    {
        base.Update();
        if (Time.realtimeSinceStartup - 1f > timer)
        {
            timer = Time.realtimeSinceStartup;
            // Fetches the info on every tick, so a page switch or new data reaches the countdown
            // within a second.
            ShowCD(GetInfo());
        }
    }

    private PCustomDataType.PPayActivityInfo GetInfo()
    {
        // Any id other than GIFT_CONSUME, including the default GIFT_PAY, reads the pay info.
        return curId == (uint)NewYearActivityMode.HHHD_List.GIFT_CONSUME
            ? Singleton<NewYearActivityMode>.Instance.GetConsumeGiftInfo()
            : Singleton<NewYearActivityMode>.Instance.GetPayGiftInfo();
    }

    private void ShowInfo(bool restSV)
    {
        PCustomDataType.PPayActivityInfo info = GetInfo();
        ShowCD(info);
        // With no info the description is blank, and ShowList hides every row.
        if (info == null)
        {
            lab_desc.text = string.Empty;
        }
        else
        {
            // Both tags are NGUI colours: {0} colours the whole text, {1} colours each heading,
            // and [-] returns to the first colour. Start and end times show as month and day.
            lab_desc.text = string.Format("{0}{1}活动时间:[-]{2}-----{3}\n\n{1}活动说明:[-]{4}", "[62432b]", "[96612b]", TimeUtil.GetTimeMMDD(info.startTime), TimeUtil.GetTimeMMDD(info.endTime), info.desc);
        }
        ShowList(info, restSV);
    }

    private void ShowCD(PCustomDataType.PPayActivityInfo info)
    {
        // Seconds left are endTime minus the server timestamp, floored at 0. For example, endTime
        // 1000 at timestamp 940 gives 60; a past end or missing info shows 0.
        int cd = info != null ? (int)info.endTime - ServerTime.Instance.Timestamp : 0;
        lab_endTime.text = TimeUtil.GetTimeDdHhmmss(cd > 0 ? cd : 0);
    }

    private void ShowList(PCustomDataType.PPayActivityInfo info, bool restSV)
    {
        if (restSV)
        {
            ExtendUtils._Reset_(sv_);
        }
        // Counts the rows used so far, and is also the index of the next grid child to reuse.
        int siblingIndex = 0;
        if (info != null && info.data != null)
        {
            // Claimed tiers (state 2) go last; otherwise tiers keep index order.
            info.data.Sort((x, y) =>
            {
                int xs = x.state == 2 ? 1 : 0;
                int ys = y.state == 2 ? 1 : 0;
                if (xs != ys) return xs - ys;
                return x.index - y.index;
            });
            for (int i = 0; i < info.data.Count; i++)
            {
                Transform item_tr;
                // Reuses the existing child at this position; a new row is made from temp_item
                // only when the grid runs out of children.
                if (siblingIndex < grid_.transform.childCount)
                {
                    item_tr = grid_.transform.GetChild(siblingIndex);
                    item_tr.gameObject.SetActive_EX(true);
                }
                else
                {
                    item_tr = UnityEngine.Object.Instantiate(temp_item).transform;
                    UtilsHelper.AddChild(grid_.transform, item_tr);
                }
                siblingIndex++;
                // Names the row after its tier index.
                item_tr.name = info.data[i].index.ToString();
                item_tr.gameObject.AddMissingComponent<PayGiftItem>().SetData(info, info.data[i], temp_goodsItem);
            }
        }
        // Hides every child past the last used row, so a shorter list leaves no stale rows
        // showing; the hidden children are kept for later reuse.
        for (int i = grid_.transform.childCount - 1; i >= siblingIndex; i--)
        {
            grid_.transform.GetChild(i).gameObject.SetActive_EX(false);
        }
        // Lays the grid out again after rows were shown, hidden or added.
        grid_.Reposition();
    }
}
