/*
 * Connects the network layer to MysteriousPlacesMode. NetListener binds commands 8-77 and 8-78 to
 * handlers that parse each reply and push the result into the mode singleton, which then raises
 * its update event. Request_8_78 is the outgoing half of the rank round trip; its answer arrives
 * later through Fun_8_78.
 */
using Proto;
using System.IO;
namespace com.game.module.test
{
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    public class MysteriousPlacesControl : BaseControl<MysteriousPlacesControl>
    {
        #region 监听

        /// <summary>
        /// Each command id is bound to its reader: 8-77 carries the layer reached, 8-78 the rank
        /// list.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(Module_8.DUNGEON_MYSTERIOUS_PLACE, Fun_8_77);
            AppNet.main.addCMD(Module_8.DUNGEON_MYSTERIOUS_PLACE_RANK, Fun_8_78);
        }

        public void Init()
        {

        }
        #endregion
        #region 监听回调
        void Fun_8_77(com.net.interfaces.INetData receiveData)
        {
            DungeonMysteriousPlaceMsg_8_77 msg = new DungeonMysteriousPlaceMsg_8_77();
            msg.read(receiveData.GetMemoryStream());
            Singleton<MysteriousPlacesMode>.Instance.UpdateMsg_8_77(msg.layer);
        }
        #endregion
        #region 8-78
        /// <summary>
        /// This only sends the request; the rank list is filled when the server answers and
        /// Fun_8_78 runs.
        /// </summary>
        public void Request_8_78()
        {

            MemoryStream stream = Module_8.write_8_78();
            AppNet.gameNet.send(stream);
        }
        void Fun_8_78(com.net.interfaces.INetData receiveData)
        {
            DungeonMysteriousPlaceRankMsg_8_78 msg = new DungeonMysteriousPlaceRankMsg_8_78();
            msg.read(receiveData.GetMemoryStream());
            Singleton<MysteriousPlacesMode>.Instance.UpdateMsg_8_78(msg.rankList);
        }
        #endregion
    }
}
