using com.game.module.test;

namespace Assets.Scripts.com.game.module.SilkRoad
{
    /// <summary>
    /// The caravan (silk road) module. Its requests are not among the protocol messages in
    /// Proto/, so GetInfo and BeginLoad have nothing to send yet.
    /// </summary>
    public class SilkRoadControl : BaseControl<SilkRoadControl>
    {
        /// <summary>
        /// Asks for the caravan of roleId: type 1 for the player's own run (task target "sr"),
        /// SilkRoadInfoType.HELP for a guild member's run the player helps.
        /// </summary>
        public void GetInfo(ulong roleId, byte type)
        {
        }

        /// <summary>
        /// Starts loading the caravan, from the start dialog's OK button.
        /// </summary>
        public void BeginLoad()
        {
        }
    }
}
