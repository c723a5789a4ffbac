using com.game.module.test;
using com.game.vo;

/// <summary>
/// Battle overlay of the raid (loot) map, 12012: it shows the health of the pet fighting there.
/// </summary>
public class LootBattleView : BaseView<LootBattleView>
{
    private UISlider petHp;

    public override string url { get { return "UI/ChallengeTheLords/LootBattleView.assetbundle"; } }
    public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

    protected override void Init()
    {
        petHp = FindInChild<UISlider>("pet/hp");
    }

    public void UpdatePetHp(PetVo petVo)
    {
        if (petHp != null && petVo != null && petVo.Hp > 0)
        {
            petHp.value = (float)petVo.CurHp / petVo.Hp;
        }
    }
}
