/*
 * Pop-up that warns the player an auto-join is about to happen and counts down to it. The network
 * handler opens it with a type, a boss id, a countdown in seconds and a timer id. The confirm
 * button reports that timer id with one request and the close button with another, and each then
 * closes the view. The countdown ticks once per real second and closes the view by itself at zero,
 * sending nothing.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;

public class AutoJoinBossCopyTipsView : BaseView<AutoJoinBossCopyTipsView>
{
    public override string url
    {
        get
        {
            return "UI/SystemSetting/AutoJoinBossCopyTipsView.assetbundle";
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.HighLayer;
        }
    }
    public override bool IsCloseCantrol
    {
        get {
            return false;
        }
    }
    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NORMAL;
        }
    }
    private void OnCloseBtnClick(GameObject go)
    {
        Singleton<HookHelperControl>.Instance.Requet_171_5(timerId);
        this.CloseView();
    }
    private void OnOkBtnClick(GameObject go)
    {
        Singleton<HookHelperControl>.Instance.Requet_171_4(timerId);
        this.CloseView();
    }
    //显示界面
    private byte type;
    private uint boss;
    private int time;
    private uint timerId;
    /// <summary>
    /// State must be stored before base.OpenView, because HandleAfterOpenView reads it to build the
    /// text. The tick timer is reset here so the first decrement comes one second after opening.
    /// </summary>
    public void OpenView(byte type,uint boss,int time,uint timeId)
    {        
        this.type = type;
        this.boss = boss;
        this.time = time;
        this.timerId = timeId;
        timer = Time.realtimeSinceStartup;
        base.OpenView();
    }
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        Show();
    }
    private float timer;
    public override void Update()
    {
        base.Update();
        // Uses realtimeSinceStartup, so the countdown runs in real seconds whatever Time.timeScale
        // is. For example, time 5 shows 4, 3, 2, 1, 0 on successive seconds and closes on the
        // fifth tick.
        if (Time.realtimeSinceStartup - timer >= 1)
        {
            timer = Time.realtimeSinceStartup;
            this.time -= 1;
            ShowCD();
            if (this.time <= 0)
            {
                this.CloseView();
            }
        }
    }
    private Button btn_close;
    private UILabel lab_;
    private Button btn_ok;
    private UILabel lab_time;
    protected override void Init()
    {
        base.Init();
        this.btn_close = this.FindInChild<Button>("btn_close");
        this.lab_ = FindInChild<UILabel>("root/lab_");
        this.btn_ok = this.FindInChild<Button>("root/btn_ok");
        this.lab_time = FindInChild<UILabel>("root/lab_time");
    }
    protected override void AfterInit()
    {
        base.AfterInit();
        this.btn_close.onClick = this.OnCloseBtnClick;
        this.btn_ok.onClick = this.OnOkBtnClick;
    }
    private void Show()
    {
        string str = "内挂助手提醒：您关注的BOSS复活，即将自动进入";
        // Type 7 uses a fixed family-boss text. Any other type looks the boss id up in the
        // boss-fight config, and if no entry is found the generic reminder text stays.
        if(type==7)
        {
            str = "[402d27]家族Boss已开启，即将立即前往参加";
        }
        else
        {
            var cfg = BaseDataMgr.instance.GetDataById<SysBossFight>(boss);
            if(cfg!=null)
            {
                str = string.Format("[402d27]{0}-{1}已开启，即将立即前往参加",cfg.boss_place,cfg.name);
            }
        }
        this.lab_.text = str;
        ShowCD();
    }
    private void ShowCD()
    {
        // The bracketed hex prefix is an NGUI color tag applied to the rest of the label.
        lab_time.text = string.Format("[402d27]前往倒计时{0}s...",time);
    }
}
