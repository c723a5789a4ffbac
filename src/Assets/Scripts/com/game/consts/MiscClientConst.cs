/*
 * Holds a single named client-side integer constant with a Chinese description.
 */
namespace Assets.Scripts.com.game.consts
{
    public class MiscClientConst
    {
        /// <summary>
        /// 暗殺陣營小怪存在
        /// </summary>
        public const int DARK_BOSS_ASSIST = 1049;
    }
}
