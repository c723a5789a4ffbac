/*
 * Shows a result panel with a winner's name and head icon, a head button that opens that player's
 * info view, and a continue button with a countdown. OpenView(...) stores the winner data and then
 * calls the base OpenView, and HandleAfterOpenView writes that data into the widgets through Show,
 * so the fields must be set before opening. Update ticks the countdown once per second of game
 * time; when it runs out, or the continue button is pressed, Exit closes all views and changes
 * scene. HandleBeforeCloseView resets the stored fields, including exitTime back to 10.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Role;

public class BossFailView : BaseView<BossFailView>
{
    private UILabel lab_winer;
    private Button btn_head;
    private UISprite sp_headIcon;
    private UITexture tex_desc;
    private Button btn_continue;
    private UILabel lab_exitSecond;
    private UILabel lab_desc;

    private string winer;
    private string customIcon;
    private ulong winerId;
    private byte bossType;
    private bool isWiner;
    /// <summary>
    /// Time.time of the last countdown tick; it is not reset on close, so a reopened view ticks as
    /// soon as a second has passed since the previous tick.
    /// </summary>
    private float time;
    /// <summary>
    /// Seconds left on the countdown; -1 marks that the automatic exit has already fired.
    /// </summary>
    private int exitTime = 10;

    public override string url
    {
        get
        {
            return "UI/Copy/BossFailView.assetbundle";
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NORMAL;
        }
    }

    protected override void Init()
    {
        base.Init();
        lab_winer = FindInChild<UILabel>("lab_winer");
        btn_head = FindInChild<Button>("btn_head");
        sp_headIcon = FindInChild<UISprite>("btn_head/sp_headIcon");
        tex_desc = FindInChild<UITexture>("bg/tex_desc");
        btn_continue = FindInChild<Button>("btn_continue");
        lab_exitSecond = FindInChild<UILabel>("btn_continue/lab_exitSecond");
        lab_desc = FindInChild<UILabel>("lab_desc");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        btn_head.onClick = OnHeadBtnClick;
        btn_continue.onClick = Exit;
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        lab_desc.text = "(点击头像查看玩家信息)";
    }

    public void OpenView(string winer, ulong winerId, byte bossType, bool isWiner, string customIcon, int exitTime = 10)
    {
        this.winer = winer;
        this.customIcon = customIcon;
        this.winerId = winerId;
        this.bossType = bossType;
        this.isWiner = isWiner;
        this.exitTime = exitTime;
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        Show();
    }

    protected override void HandleBeforeCloseView()
    {
        winer = null;
        customIcon = null;
        winerId = 0;
        bossType = 0;
        isWiner = false;
        exitTime = 10;
        base.HandleBeforeCloseView();
    }

    public override void Update()
    {
        base.Update();
        // Example with exitTime 10: the pre-decrement makes the first tick show 9, and later ticks
        // count down to 0; the eleventh tick finds 0, calls Exit and sets -1.
        if (Time.time - time > 1.0f)
        {
            time = Time.time;
            if (exitTime > 0)
            {
                lab_exitSecond.text = "继续挑战(" + (--exitTime) + "秒)";
            }
            else if (exitTime == 0)
            {
                Exit(null);
                // -1 fails both branches, so Exit is not called again while the view keeps
                // updating.
                exitTime = -1;
            }
        }
    }

    private void OnHeadBtnClick(GameObject go)
    {
        Singleton<OtherInfoView>.Instance.OpenView(winerId);
    }

    private void Exit(GameObject go)
    {
        // Also the continue button's handler; the countdown passes null because go is never read.
        ViewManager.CloseAllView(false);
        Singleton<com.game.module.map.MapMode>.Instance.changeScene(10000, true, 0, 0, 0, null, false, false);
    }

    private void Show()
    {
        // In NGUI markup the hex tag colours the text and [-] ends it, so only the prefix before
        // the name is coloured.
        lab_winer.text = string.Format("{0}归属者:[-]{1}", "[eedf73]", winer);
        sp_headIcon.SetHeadIcon(customIcon);
    }
}
