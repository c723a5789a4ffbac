using com.game.module.test;
using Proto;

/// <summary>
/// The challenge-the-lords screen with its rank pages. ChallengeTheLordsControl passes each hurt
/// report (127_12) to HurtBoss; the report carries no fields, so there is nothing to show yet.
/// </summary>
public class ChallengeTheLordsView : BaseView<ChallengeTheLordsView>
{
    public enum SubType
    {
        PersonRank
    }

    private SubType subType;

    public override string url
    {
        get { return "UI/ChallengeTheLords/ChallengeTheLordsView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public void OpenView(SubType type)
    {
        subType = type;
        OpenView();
    }

    public void HurtBoss(ChallengeLordRoleHurtMsg_127_12 packet)
    {
    }
}
