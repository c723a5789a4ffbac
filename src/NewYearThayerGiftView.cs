/*
 * Unlike the robber page, this page sends no request on open. It draws from NewYearActivityMode
 * and redraws on either the tribute info code or the buy code. Update refreshes the end countdown
 * on a one-second realtime timer. The buy click reads the tribute id from the mode at click time.
 */
using com.game.module.test;
using com.game.module.SystemData;
using com.game.utils;
using Com.Game.Module.Activity;
using UnityEngine;

/// <summary>
/// New Year tribute page (hub entry 475): the first tribute on offer, bought by its id, with a
/// countdown to the end. Opening the page turns its red dot off for good; the buy button stays
/// enabled while a tribute is offered.
/// </summary>
public class NewYearThayerGiftView : BaseView<NewYearThayerGiftView>
{
    private UILabel lab_endTime;
    private Button btn_buy;

    private float timer;

    public override bool IsLazyUI { get { return true; } }

    public override int panelID { get { return (int)NewYearActivityMode.HHHD_List.GIFT_THALYERGIFT; } }

    protected override void Init()
    {
        base.Init();
        lab_endTime = FindInChild<UILabel>("time/lab_endTime");
        btn_buy = FindInChild<Button>("btn_buy");
        // The click is bound together with the lookup, before any open draws the page.
        btn_buy.onClick = OnBuyBtnClick;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        timer = Time.realtimeSinceStartup;
        ShowInfo();
        // This is called on every open without checking the current state.
        Singleton<NewYearActivityMode>.Instance.ChangeThayerGiftRedPointState(false);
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
        // Redrawing on the buy result lets the button's enabled state follow the purchase answer.
        if (code == NewYearActivityMode.UPDATE_THALYERGIFT_INFO || code == NewYearActivityMode.UPDATE_THALYERGIFT_BUY_INFO)
        {
            ShowInfo();
        }
    }

    public override void Update()
    {
        base.Update();
        // realtimeSinceStartup ignores timeScale, so the countdown still ticks while game time is
        // paused.
        if (Time.realtimeSinceStartup - 1f > timer)
        {
            timer = Time.realtimeSinceStartup;
            ShowCD();
        }
    }

    private void ShowCD()
    {
        // Values are clamped at zero. For example, end 500 with now 520 shows zero rather than a
        // negative time.
        int cd = (int)Singleton<NewYearActivityMode>.Instance.ThayerGiftEndTime - ServerTime.Instance.Timestamp;
        lab_endTime.text = TimeUtil.GetTimeDdHhmmss(cd > 0 ? cd : 0);
    }

    private void ShowInfo()
    {
        ShowCD();
        // Both conditions must hold: a buy is left and the event is open.
        btn_buy.isEnabled = Singleton<NewYearActivityMode>.Instance.ThayerGiftCanBuy && Singleton<NewYearActivityMode>.Instance.CheckThayerGiftIsOpen();
    }

    private void OnBuyBtnClick(GameObject go)
    {
        // The id is read at click time, so it follows the latest cached tribute.
        Singleton<NewYearActivityControl>.Instance.ThayerLightGiftBuy(Singleton<NewYearActivityMode>.Instance.GetThayerGiftId().id);
    }
}
