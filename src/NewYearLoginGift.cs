/*
 * Shows the festival login-gift list. On open, and on model codes 11 or 12, it rebuilds one row
 * per PLoginActive entry from the model, sorted with the model's Compare. A once-per-second Update
 * shows the time left until LoginGiftEndTime. Each row is wrapped by a NewYearLoginGiftItem, which
 * shows the first drop of its SysGiftLiveness entry. Depending on the entry's state, the row shows
 * a date, an active or greyed claim button, or a collected marker. Claiming goes through
 * NewYearActivityControl.GetLoginGift.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using PCustomDataType;
using XLua;
using Com.Game.Module.Activity;
using com.game.module.SystemData;
using com.game.Public.Rules;

[Hotfix(HotfixFlag.Stateless)]
public class NewYearLoginGift : BaseView<NewYearLoginGift>
{
    private GameObject go_prefab;
    private Button btn_wen;
    private UILabel lab_endTime;
    private UIScrollView sv_scrollview;
    private UIGrid grid_reward;

    private List<NewYearLoginGiftItem> giftItems = new List<NewYearLoginGiftItem>();

    /// <summary>
    /// Scaled game time of the last countdown refresh; Update limits the countdown to one refresh
    /// per second.
    /// </summary>
    private float time;

    public override bool IsLazyUI
    {
        get
        {
            return true;
        }
    }

    public override int panelID
    {
        get
        {
            return 468;
        }
    }

    protected override void Init()
    {
        base.Init();
        btn_wen = FindInChild<Button>("top/btn_wen");
        lab_endTime = FindInChild<UILabel>("top/time/lab_endTime");
        sv_scrollview = FindInChild<UIScrollView>("sv_scrollview");
        grid_reward = FindInChild<UIGrid>("sv_scrollview/grid_reward");
        // The grid's first child serves as the row template and is hidden; GetGameObjList builds
        // rows from it.
        go_prefab = grid_reward.transform.GetChild(0).gameObject;
        go_prefab.SetActive(false);
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        btn_wen.onClick = OnWenBtnClick;
    }

    protected override void HandleAfterOpenView()
    {
        UpdateRewardList();
        base.HandleAfterOpenView();
    }

    private void OnWenBtnClick(GameObject go)
    {
        // Opens the rules window keyed by this panel's id.
        RulesView.instance.ShowWindow(panelID);
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<NewYearActivityMode>.Instance.dataUpdated += DataUpdate;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<NewYearActivityMode>.Instance.dataUpdated -= DataUpdate;
    }

    private void DataUpdate(object sender, int code)
    {
        // Both codes trigger the same full rebuild.
        if (code == 11)
        {
            UpdateRewardList();
        }
        else if (code == 12)
        {
            UpdateRewardList();
        }
    }

    public override void Update()
    {
        if (Time.time - time > 1.0f)
        {
            time = Time.time;
            // Once ServerTime passes the end stamp, the label switches to a fixed text instead of
            // a countdown.
            if (Singleton<NewYearActivityMode>.Instance.LoginGiftEndTime > ServerTime.Instance.Timestamp)
            {
                lab_endTime.text = TimeUtil.GetTimeDdHhmmss((int)Singleton<NewYearActivityMode>.Instance.LoginGiftEndTime - ServerTime.Instance.Timestamp);
            }
            else
            {
                lab_endTime.text = "已结束";
            }
        }
        base.Update();
    }

    private void UpdateRewardList()
    {
        // Wrappers are recreated on each rebuild, so the old list is emptied first.
        giftItems.Clear();
        List<PLoginActive> giftLists = Singleton<NewYearActivityMode>.Instance.LoginInfo;
        giftLists.Sort(Singleton<NewYearActivityMode>.Instance.Compare);
        // Rows are matched to entries by index, so the i-th object gets the i-th sorted entry.
        List<GameObject> list = VoUtils.GetGameObjList(grid_reward, go_prefab, giftLists.Count, true);
        for (int i = 0; i < list.Count; i++)
        {
            NewYearLoginGiftItem item = new NewYearLoginGiftItem(list[i]);
            giftItems.Add(item);
            item.SetData(giftLists[i]);
        }
    }
}


[Hotfix(HotfixFlag.Stateless)]
public class NewYearLoginGiftItem
{
    /// <summary>
    /// Values follow the numeric state carried in PLoginActive.state; the declaration order differs
    /// from the value order.
    /// </summary>
    public enum OpenState
    {
        NotOpen = 0,
        OutOfData = 3,
        Collect = 1,
        Finished = 2,
    }
    private ItemContainer itemContainer;
    private UILabel data;
    private Button btn_get;
    private GameObject getObj;

    private PLoginActive Info;

    public NewYearLoginGiftItem(GameObject obj)
    {
        data = NGUITools.FindInChild<UILabel>(obj, "Date");
        btn_get = NGUITools.FindInChild<Button>(obj, "get_btn");
        getObj = NGUITools.FindChild(obj, "get");
        itemContainer = NGUITools.FindChild(obj, "item").AddMissingComponent<ItemContainer>().initContainer();
    }

    public void SetData(PLoginActive info)
    {
        Info = info;
        SysGiftLiveness sgl = BaseDataMgr.instance.GetDataById<SysGiftLiveness>(info.id);
        SysDrop sd = BaseDataMgr.instance.GetDataById<SysDrop>(sgl.drop);
        uint[][] drop = sd.drop_list;
        // Only the first row of the drop list is shown: its first value as the goods id and its
        // second as the count.
        itemContainer.setGoods(drop[0][0], 0, true);
        itemContainer.setItemCount(drop[0][1], true, false, false, 1);
        itemContainer.updateGoodsSprite();
        SetBtnFunc((OpenState)Info.state);
    }

    /// <summary>
    /// 根据状态设置按钮功能
    /// </summary>
    private void SetBtnFunc(OpenState state)
    {
        // Each known state shows one indicator: the collected mark for Finished, the date for
        // NotOpen, and the button for Collect and OutOfData. An unknown value hides all three.
        getObj.SetActive(state == OpenState.Finished);
        data.SetActive(state == OpenState.NotOpen);
        btn_get.SetActive(state == OpenState.Collect || OpenState.OutOfData == state);
        switch (state)
        {
            case OpenState.NotOpen:
                // Shows Info.fatalism formatted by GetTimeMMDD.
                data.text = TimeUtil.GetTimeMMDD(Info.fatalism);
                break;
            case OpenState.OutOfData:
                btn_get.background.IsGray = true;
                btn_get.label.text = "已过期";
                // Clearing onClick leaves the greyed, expired button without a handler.
                btn_get.onClick = null;
                break;
            case OpenState.Collect:
                btn_get.background.IsGray = false;
                btn_get.label.text = "领取";
                // Only the Collect state wires the claim handler.
                btn_get.onClick = OnGetClcik;
                break;
            case OpenState.Finished:
                break;
            default:
                break;
        }
    }

    private void OnGetClcik(GameObject go)
    {
        Singleton<NewYearActivityControl>.Instance.GetLoginGift(Info.id);
    }
}
