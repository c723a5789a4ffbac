using com.game.module.test;

namespace com.game.module.PVPPK
{
    /// <summary>
    /// The PK room data. The guide opens the room list through OpenView.
    /// </summary>
    public class PVPPKMode : BaseMode<PVPPKMode>
    {
        /// <summary>
        /// Opens the PK room list: asks the server for the current list, which the room view
        /// shows when it arrives. The room view itself is not in src.
        /// </summary>
        public void OpenView()
        {
            Singleton<PVPPKControl>.Instance.ReqRoomList();
        }
    }
}
