/*
 * Draws from NewYearActivityMode and redraws on the info code or the buy code. Update refreshes
 * the end countdown on a one-second realtime timer. ShowInfo sets two separate indicators: the buy
 * button, which needs a buy left and the event open, and a bought mark, which depends only on
 * whether a buy is left.
 */
using com.game.module.test;
using com.game.module.SystemData;
using com.game.utils;
using Com.Game.Module.Activity;
using UnityEngine;

/// <summary>
/// New Year purchase page (hub entry 476): a one-off purchase with a countdown to its end. Opening
/// the page turns its red dot off for good; the buy button stays enabled while a buy is left.
/// </summary>
public class NewYearThayerLight : BaseView<NewYearThayerLight>
{
    private UILabel lab_endTime;
    private Button btn_buy;
    private GameObject go_bought;

    private float timer;

    public override bool IsLazyUI { get { return true; } }

    public override int panelID { get { return (int)NewYearActivityMode.HHHD_List.GIFT_THALYER; } }

    protected override void Init()
    {
        base.Init();
        lab_endTime = FindInChild<UILabel>("time/lab_endTime");
        btn_buy = FindInChild<Button>("btn_buy");
        btn_buy.onClick = OnBuyBtnClick;
        go_bought = FindChild("go_bought");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        timer = Time.realtimeSinceStartup;
        ShowInfo();
        // The red dot is cleared only while ThayerIsShowTips is set. Otherwise the call is
        // skipped.
        if (Singleton<NewYearActivityMode>.Instance.ThayerIsShowTips)
        {
            Singleton<NewYearActivityMode>.Instance.ChangeThayerRedPointState(false);
        }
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
        if (code == NewYearActivityMode.UPDATE_THALYERLIGHT_INFO || code == NewYearActivityMode.UPDATE_THALYERLIGHT_BUY_INFO)
        {
            ShowInfo();
        }
    }

    public override void Update()
    {
        base.Update();
        // The check uses unscaled realtime, so the countdown keeps ticking when timeScale is 0.
        if (Time.realtimeSinceStartup - 1f > timer)
        {
            timer = Time.realtimeSinceStartup;
            ShowCD();
        }
    }

    private void ShowCD()
    {
        int cd = (int)Singleton<NewYearActivityMode>.Instance.ThayerEndTime - ServerTime.Instance.Timestamp;
        // Values are clamped at zero, so a passed end time shows as zero.
        lab_endTime.text = TimeUtil.GetTimeDdHhmmss(cd > 0 ? cd : 0);
    }

    private void ShowInfo()
    {
        NewYearActivityMode mode = Singleton<NewYearActivityMode>.Instance;
        ShowCD();
        // If the event has closed with a buy still left, the button is disabled and the bought
        // mark stays hidden.
        bool canBuy = mode.ThayerCanBuy && mode.CheckThayerIsOpen();
        btn_buy.isEnabled = canBuy;
        // The bought mark ignores whether the event is open and shows as soon as no buy is left.
        go_bought.SetActive_EX(!mode.ThayerCanBuy);
    }

    private void OnBuyBtnClick(GameObject go)
    {
        // Unlike the tribute page's buy, this call passes no id.
        Singleton<NewYearActivityControl>.Instance.ThayerLightBuy();
    }
}
