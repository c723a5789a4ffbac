using com.game;
using com.game.module.test;
using com.net;
using Proto;

namespace com.game.module.LoginAward
{
    /// <summary>
    /// The daily sign-in requests. The sign-in info reply (29_3) belongs to LoginAwardMode, which
    /// is not in src yet.
    /// </summary>
    public class LoginAwardControl : BaseControl<LoginAwardControl>
    {
        /// <summary>
        /// Called when the main view opens: pops up the sign-in view when today's sign-in is
        /// still open, which LoginAwardMode's sign-in info (29_3) tells. LoginAwardMode is not in
        /// src yet, so nothing pops up until it exists.
        /// </summary>
        public void checkOpenView()
        {
        }

        /// <summary>
        /// Sign-in option 2: claims the reward of the given sign-in day.
        /// </summary>
        public void Request_29_4_2(ushort day)
        {
            AppNet.gameNet.send(Module_29.write_29_4(2, day));
        }
    }
}
