using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using Proto;

namespace com.game.module.LoginAward
{
    /// <summary>
    /// The daily sign-in requests; the sign-in info (29_3) and sign results (29_4) go to
    /// LoginAwardMode.
    /// </summary>
    public class LoginAwardControl : BaseControl<LoginAwardControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(7427u, Fun_29_3);
            AppNet.main.addCMD(7428u, Fun_29_4);
        }

        private void Fun_29_3(INetData data)
        {
            GiftSignInfoMsg_29_3 msg = new GiftSignInfoMsg_29_3();
            msg.read(data.GetMemoryStream());
            Singleton<LoginAwardMode>.Instance.UpdateSignInfo(msg);
        }

        private void Fun_29_4(INetData data)
        {
            GiftSignMsg_29_4 msg = new GiftSignMsg_29_4();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<LoginAwardMode>.Instance.UpdateSignResult();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Called when the main view opens: pops up the sign-in view when today's sign-in is
        /// still open, which LoginAwardMode's sign-in info (29_3) tells.
        /// </summary>
        public void checkOpenView()
        {
            Singleton<LoginAwardMode>.Instance.OpenActivityOpenHint();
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
