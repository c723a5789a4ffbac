/*
 * Shows a bless value as a progress bar with a countdown to its expiry, and closes itself once
 * server time reaches that expiry. OpenView stores the current value, the maximum, the expiry
 * timestamp and the tip type. The use button later reads the tip type to open the wing, mount or
 * pet advance screen. Update checks expiry every frame but rewrites the countdown label at most
 * once a second.
 */
using UnityEngine;
using System;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.utils;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class AdvancewishvaluetipsView : BaseView<AdvancewishvaluetipsView>
{
    Button btn_close;
    Button btn_use;
    Button btn_wait;
    UILabel time;
    UILabel txt;
    UISlider slider;
    int index1;
    int index2;
    long blessExpire;
    AdvancetipsView.Tipstype m_TipsType;
    /// <summary>
    /// Starts at -1 so the first Update always writes the countdown.
    /// </summary>
    float lastUpdateDownCountTime = -1;
    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }
    public override string url
    {
        get
        {
            return "UI/Tips/WingTips/advancewishvaluetip.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }    

    public void OpenView(int index1, int index2, long blessExpire, AdvancetipsView.Tipstype t = AdvancetipsView.Tipstype.Wing)
    {
        this.index1 = index1;
        this.index2 = index2;
        this.blessExpire = blessExpire;
        m_TipsType = t;
        OpenView();
    }

    protected override void Init()
    {
        FindInChild<UIWidgetContainer>("mask").onClick = e => CloseView();
        btn_close = FindInChild<Button>("close");
        btn_close.onClick = OnCloseClick;
        btn_use = FindInChild<Button>("use");
        btn_use.onClick = OnUseClick;
        btn_wait = FindInChild<Button>("wait");
        btn_wait.onClick = OnWaitClick;
        time = FindInChild<UILabel>("value/time");
        txt = FindInChild<UILabel>("value/zhi/txt");
        slider = FindInChild<UISlider>("value/zhi");
    }

    protected override void HandleAfterOpenView()
    {
        // The float cast avoids integer division: 30 of 120 gives 0.25. If index2 is 0, the result
        // is infinity or NaN rather than an exception.
        slider.value = (float)index1 / index2;
        txt.text = index1.ToString();
    }

    void OnCloseClick(GameObject obj)
    {
        CloseView();
    }

    void OnUseClick(GameObject obj)
    {
        // Closes this tip first, then opens the screen for the tip type with fixed arguments.
        CloseView();
        if (m_TipsType == AdvancetipsView.Tipstype.Wing)
        {
            Singleton<Assets.Scripts.com.game.module.Alchemy.Wing.WingView>.Instance.OpenView(Assets.Scripts.com.game.module.Alchemy.Wing.WingViewType.Wing, 1);
        }
        else if (m_TipsType == AdvancetipsView.Tipstype.Mount)
        {
            Singleton<MountView>.Instance.OpenView(1, 1);
        }
        else if (m_TipsType == AdvancetipsView.Tipstype.Trump)
        {
            Singleton<Com.Game.Module.Pet.PetView>.Instance.OpenView(Com.Game.Module.Pet.PetView.OpenType.Advance, 0);
        }
    }

    void OnWaitClick(GameObject obj)
    {
        CloseView();
    }

    public override void Update()
    {
        // Expiry is judged by server time. Returning here skips the label refresh and base.Update
        // on the frame the tip closes.
        if (IsOpened && blessExpire <= ServerTime.Instance.Timestamp)
        {
            CloseView();
            return;
        }
        // Real time since startup keeps the once-a-second refresh running whatever the time scale
        // is.
        if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 1 && time != null)
        {
            time.text = GetDownCountStr();
            lastUpdateDownCountTime = Time.realtimeSinceStartup;
        }
        base.Update();
    }

    #region 计时处理
    public string GetDownCountStr()
    {
        // Both timestamps go through TimeUtil.GetTime, so their difference is the time left.
        System.DateTime beginTime = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
        System.DateTime endTime = TimeUtil.GetTime(blessExpire);
        TimeSpan ts = endTime - beginTime;
        // An all-zero span gives an empty label instead of a zero countdown.
        if (ts.Hours == 0 && ts.Minutes == 0 && ts.Seconds == 0)
        {
            return string.Empty;
        }
        // The pads are reset on each call, and each part under 10 gets a leading zero. For 1 h 5
        // min 30 s the pads are "0", "0" and null, giving 01：05：30 followed by the [-] tag.
        hourPad = null;
        minutePad = null;
        secondPad = null;
        if (ts.Hours <= 9)
        {
            hourPad = "0";
        }
        if (ts.Minutes <= 9)
        {
            minutePad = "0";
        }
        if (ts.Seconds <= 9)
        {
            secondPad = "0";
        }
        return string.Format("{0}" + ts.Hours + "：{1}" + ts.Minutes + "：{2}" + ts.Seconds + "[-]", hourPad, minutePad, secondPad);
    }
    private string hourPad;
    private string minutePad;
    private string secondPad;


    #endregion
}
