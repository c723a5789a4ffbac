using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using Proto;

namespace Com.Game.Module.Closet
{
    /// <summary>
    /// The wardrobe's requests (Module_72) and replies: the wardrobe info (72_1), the saved suits
    /// (72_2) and the suit worn (72_3) go to ClosetMode.
    /// </summary>
    public class ClosetControl : BaseControl<ClosetControl>
    {
        protected override void NetListener()
        {
            // Command id = 72 * 256 + message.
            AppNet.main.addCMD(18433u, Fun_72_1);
            AppNet.main.addCMD(18434u, Fun_72_2);
            AppNet.main.addCMD(18435u, Fun_72_3);
        }

        public void RequestInfo()
        {
            AppNet.gameNet.send(Module_72.write_72_1());
        }

        public void UseSuit(byte suitId)
        {
            AppNet.gameNet.send(Module_72.write_72_3(suitId));
        }

        /// <summary>
        /// The suit id, a constant 0, then the body, weapon, glasses, face piece, bubble and hair
        /// ids, in the order the closet view passes them.
        /// </summary>
        public void SaveSuit(byte suitId, uint head, uint fashion, uint weapon, uint glasses, uint mouth, uint bubble, uint hair)
        {
            AppNet.gameNet.send(Module_72.write_72_2(suitId, head, fashion, weapon, glasses, mouth, bubble, hair));
        }

        private void Fun_72_1(INetData data)
        {
            WardrobeInfoMsg_72_1 msg = new WardrobeInfoMsg_72_1();
            msg.read(data.GetMemoryStream());
            Singleton<ClosetMode>.Instance.UpdateInfo(msg);
        }

        private void Fun_72_2(INetData data)
        {
            WardrobeSuitMsg_72_2 msg = new WardrobeSuitMsg_72_2();
            msg.read(data.GetMemoryStream());
            Singleton<ClosetMode>.Instance.UpdateSuitList(msg);
        }

        private void Fun_72_3(INetData data)
        {
            WardrobeUseSuitMsg_72_3 msg = new WardrobeUseSuitMsg_72_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ClosetMode>.Instance.UpdateCurSuit(msg.suitId);
        }
    }
}
