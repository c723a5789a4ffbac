using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.game.module.main
{
    /// <summary>
    /// The power-up tip in the main screen's right panel ("grid/AscensionTips"). MainRightView
    /// shows it once its function is open; its glow ("effect") is lit while the role's power-up
    /// value is above RoleMode.PowerUpValue and the player has not yet taken notice of it.
    /// </summary>
    public class AscensionTipsView : SimpleView
    {
        private GameObject effect;

        protected override void Init()
        {
            effect = FindChild("effect");
        }

        public void UpdateEffect()
        {
            RoleMode roleMode = Singleton<RoleMode>.Instance;
            effect.SetActive(roleMode.powerUpValue > roleMode.PowerUpValue && !roleMode.clickedPowerUp);
        }
    }
}
