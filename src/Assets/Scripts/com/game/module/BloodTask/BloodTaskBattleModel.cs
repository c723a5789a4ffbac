using com.game.module.test;
using Proto;

namespace Assets.Scripts.com.game.module.BloodTask
{
    /// <summary>
    /// The blood task battle. The reward pop-up of type 13 (5_21) means the task is won: the
    /// battle view counts as over, so a death no longer offers a revive, and BATTLE_SUCCESS is
    /// raised with the reward message.
    /// </summary>
    public class BloodTaskBattleModel : BaseMode<BloodTaskBattleModel>
    {
        public const int BATTLE_SUCCESS = 1;

        public GoodsRewardPopUpMsg_5_21 result;

        public void BattleSuccess(GoodsRewardPopUpMsg_5_21 msg)
        {
            result = msg;
            Singleton<BloodTaskBattleView>.Instance.IsOver = true;
            DataUpdateWithParam(BATTLE_SUCCESS, msg);
        }
    }
}
