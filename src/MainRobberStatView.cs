/*
 * Shows a panel with a title and the number of robbers still fighting, taken from the guild
 * singleton. Init wires the toggle button. Each open calls SetDefault, which resets positions,
 * tweens, the arrow and the label. Each click flips flag and plays both tweens forward (panel from
 * 0 to -300, button from 164 to 20) or in reverse. While handlers are registered, guild data code
 * 40 refreshes the count.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Guild;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MainRobberStatView : BaseView<MainRobberStatView> {

    Button btn_move;
    UILabel lab_stat;
    UILabel lab_title;

    TweenPosition tp_info, tp_btn;

    /// <summary>
    /// True after an odd number of clicks since the last open, meaning the tweens were last played
    /// forward; SetDefault clears it on every open.
    /// </summary>
    bool flag;

    protected override void Init()
    {
        base.Init();
        btn_move = this.FindInChild<Button>("btn_moveLeft");
        btn_move.onClick = OnBtnClick;
        tp_info = this.FindInChild<TweenPosition>("root");
        lab_stat = tp_info.transform.Find("Label").GetComponent<UILabel>();
        lab_title = tp_info.transform.Find("title/lab_title").GetComponent<UILabel>();
        lab_title.text = "[ffde7a]家族强盗";
        tp_btn = this.FindInChild<TweenPosition>("btn_moveLeft");
    }

    void OnBtnClick(GameObject go)
    {
        flag = !flag;
        if (flag)
        {
            Play();
            // The arrow turns to 270 degrees once the panel has slid out and back to 90 when it
            // slides in, which matches the value SetDefault gives it.
            btn_move.FindChild("Sprite").transform.localEulerAngles = Vector3.forward * 270;
        }
        else
        {
            PlayBack();
            btn_move.FindChild("Sprite").transform.localEulerAngles = Vector3.forward * 90;
        }
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();

        SetDefault();
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Only code 40 from GuildMode changes this view; any other sender or code reaches only the
        // base handler.
        if (sender == Singleton<GuildMode>.Instance)
        {
            if (code == 40)
            {
                lab_stat.text =  string.Format("剩余强盗数量:[{0}]{1}", "63eb63", Singleton<GuildMode>.Instance.RobberNumInFighting);
            }
        }
    }

    void SetDefault()
    {
        // Positions are set directly, not just through from/to, so the view opens expanded even if
        // a tween was stopped part-way when it last closed.
        tp_info.transform.localPosition = Vector3.zero;
        tp_btn.transform.localPosition = Vector3.right * 164;
        
        tp_info.from = Vector3.zero;
        tp_info.to = Vector3.right * -300;
        tp_info.duration = 0.3f;

        tp_btn.from = Vector3.right * 164;
        tp_btn.to = Vector3.right * 20;
        tp_btn.duration = 0.3f;
        btn_move.FindChild("Sprite").transform.localEulerAngles = Vector3.forward * 90;

        flag = false;
        lab_stat.text = string.Format("剩余强盗数量:[{0}]{1}", "63eb63", Singleton<GuildMode>.Instance.RobberNumInFighting);
    }

    void Play()
    {
        // Each tween is reset before it plays, so a run already in progress is restarted rather
        // than continued from the middle.
        tp_info.ResetToBeginning();
        tp_info.PlayForward();
        tp_btn.ResetToBeginning();
        tp_btn.PlayForward();
    }
    
    void PlayBack()
    {
        tp_info.ResetToBeginning();
        tp_info.PlayReverse();
        tp_btn.ResetToBeginning();
        tp_btn.PlayReverse();
    }
}
