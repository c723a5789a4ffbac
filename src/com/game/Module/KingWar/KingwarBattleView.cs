using com.game.module.test;
using com.game.vo;

namespace Com.Game.Module.KingWar
{
    /// <summary>
    /// Battle overlay of the king war map: the health of the player's own pet (me/pet/hp) and of
    /// the rival's pet (enemy/pet/hp).
    /// </summary>
    public class KingwarBattleView : BaseView<KingwarBattleView>
    {
        private UISlider mePetHp;
        private UISlider petHp;

        public override string url
        {
            get { return "UI/KingWar/KingwarBattleView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            mePetHp = FindInChild<UISlider>("me/pet/hp");
            petHp = FindInChild<UISlider>("enemy/pet/hp");
        }

        public void UpdateMePetHp(PetVo petVo)
        {
            SetHp(mePetHp, petVo);
        }

        public void UpdatePetHp(PetVo petVo)
        {
            SetHp(petHp, petVo);
        }

        private void SetHp(UISlider slider, PetVo petVo)
        {
            if (slider != null && petVo != null && petVo.Hp > 0)
            {
                slider.value = (float)petVo.CurHp / petVo.Hp;
            }
        }
    }
}
