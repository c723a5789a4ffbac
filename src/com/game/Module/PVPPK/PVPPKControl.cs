using com.game.module.test;

namespace com.game.module.PVPPK
{
    /// <summary>
    /// The PK room module. AppFacde asks for the room info and room list after entering the
    /// scene and asks for the list again on reconnect. The room requests and replies are not
    /// among the protocol messages in src/Proto, so these send nothing until they exist.
    /// </summary>
    public class PVPPKControl : BaseControl<PVPPKControl>
    {
        public void ReqRoomInfo()
        {
        }

        public void ReqRoomList()
        {
        }
    }
}
