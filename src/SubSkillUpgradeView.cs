using com.game.module.test;
using Proto;

/// <summary>
/// 技能升级: opens after a side-job skill upgrade (141_3) that unlocks nothing new, showing the skill's new level.
/// </summary>
public class SubSkillUpgradeView : BaseView<SubSkillUpgradeView>
{
    /// <summary>
    /// The upgrade reply the view shows.
    /// </summary>
    public SubjobUpSkillMsg_141_3 upSkillMsg;

    private UILabel lab_level;

    public override string url
    {
        get { return "UI/SubJob/SubSkillUpgradeView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopLayer; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    public void InitOpenView(SubjobUpSkillMsg_141_3 msg)
    {
        upSkillMsg = msg;
        OpenView();
    }

    protected override void Init()
    {
        fdi = FindInChild<Button>("btn_close");
        fdi.onClick = OnClickClose;
        lab_level = FindInChild<UILabel>("lab_level");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        lab_level.text = upSkillMsg.skillLevel.ToString();
    }
}
