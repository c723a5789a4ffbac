using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Closet
{
    /// <summary>
    /// The wardrobe's replies: the wardrobe info (72_1) and the saved suits (72_2) go to
    /// ClosetMode. The wardrobe requests have no Module_72 builders in src/Proto yet, so
    /// RequestInfo, UseSuit and SaveSuit send nothing until they exist.
    /// </summary>
    public class ClosetControl : BaseControl<ClosetControl>
    {
        protected override void NetListener()
        {
            // Command id = 72 * 256 + message.
            AppNet.main.addCMD(18433u, Fun_72_1);
            AppNet.main.addCMD(18434u, Fun_72_2);
        }

        public void RequestInfo()
        {
        }

        public void UseSuit(byte suitId)
        {
        }

        /// <summary>
        /// The suit id, a constant 0, then the body, weapon, glasses, face piece, bubble and hair
        /// ids, in the order the closet view passes them.
        /// </summary>
        public void SaveSuit(byte suitId, uint head, uint fashion, uint weapon, uint glasses, uint mouth, uint bubble, uint hair)
        {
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
    }
}
