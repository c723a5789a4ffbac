using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// The opponent's side of a duel (arena, solo maps): it shows the health of the opponent's pet.
    /// </summary>
    public class ArenaFightView : BaseView<ArenaFightView>
    {
        private UISlider petHp;

        public override string url
        {
            get { return "UI/Arena/ArenaFightView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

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
}
