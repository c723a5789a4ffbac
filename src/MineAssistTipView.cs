using com.game.module.test;
using Proto;

/// <summary>
/// 成员协助挖矿通知: the tip that opens when a guild member assists the player's mining (160_18).
/// </summary>
public class MineAssistTipView : BaseView<MineAssistTipView>
{
    /// <summary>
    /// The notice that opened the tip.
    /// </summary>
    public MiningWarAssistTipsMsg_160_18 tipsMsg;

    public override string url
    {
        get { return "UI/MiningWar/MineAssistTipView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopLayer; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    public override void OpenView(object param)
    {
        tipsMsg = param as MiningWarAssistTipsMsg_160_18;
        base.OpenView(param);
    }

    protected override void Init()
    {
        fdi = FindInChild<Button>("btn_close");
        fdi.onClick = OnClickClose;
    }
}
