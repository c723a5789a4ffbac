using com.game.vo;

namespace com.game.module.battle
{
    public partial class BattleView
    {
        /// <summary>
        /// The player's own pet hp bar.
        /// </summary>
        public void UpdatePetHp(PetVo petVo)
        {
            if (petHp != null && petVo != null && petVo.Hp > 0)
            {
                petHp.value = (float)petVo.CurHp / petVo.Hp;
            }
        }
    }
}
