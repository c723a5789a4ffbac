/*
 * Holds fixed integer speeds; right now there is only the knockback speed used when the player is
 * hit.
 */
namespace com.game.consts
{
    //定义一些固定速度
    public class SpeedConst
    {
        public const int PlayerHurtBackMoveSpeed = 4;//角色受击击退的速度
    }
}
