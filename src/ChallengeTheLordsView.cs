using Assets.Scripts.com.game.module.ChallengeTheLords;
using com.game.module.test;
using Proto;

/// <summary>
/// The challenge-the-lords screen with its rank pages; the personal rank page is its child
/// ChallengeSoloRankView. Opening it asks the event's info (127_1), whose ranks the page shows as
/// they come. ChallengeTheLordsControl passes each hurt report (127_12) to HurtBoss; the report
/// carries no fields, so there is nothing to show yet.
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

    /// <summary>
    /// The rank pages have no prefab of their own: they are children of this screen.
    /// </summary>
    protected override void Init()
    {
        Singleton<ChallengeSoloRankView>.Instance.gameObject = FindChild("soloRank");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        Singleton<ChallengeTheLordsControl>.Instance.GetRankInfo();
        switch (subType)
        {
            case SubType.PersonRank:
                Singleton<ChallengeSoloRankView>.Instance.OpenView();
                break;
        }
    }

    protected override void HandleBeforeCloseView()
    {
        Singleton<ChallengeSoloRankView>.Instance.CloseView();
        base.HandleBeforeCloseView();
    }

    public void HurtBoss(ChallengeLordRoleHurtMsg_127_12 packet)
    {
    }
}
