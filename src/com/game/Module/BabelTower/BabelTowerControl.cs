/*
 * Maps four server command ids to handlers that decode the matching BabelTower messages and pass
 * them to BabelTowerMode, which raises the update codes the battle view listens for. Request_128_1
 * and Request_128_2 send the outgoing requests on AppNet.gameNet. The transfer reply is the one
 * message handled here instead, reporting any nonzero code.
 */
using Proto;
using System.IO;
using com.net.interfaces;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
namespace com.game.module.BabelTower
{
    public class BabelTowerControl : BaseControl<BabelTowerControl>
    {
        protected override void NetListener()
        {
            // Each command id is bound to the handler of the same message number, so a changed id
            // must be changed in both places.
            AppNet.main.addCMD(32769u, Fun_128_1);
            AppNet.main.addCMD(32770u, Fun_128_2);
            AppNet.main.addCMD(32771u, Fun_128_3);
            AppNet.main.addCMD(32772u, Fun_128_4);
        }

        private void Fun_128_4(INetData receiveData)
        {
            BabelTowerSelectHistoryMsg_128_4 msg = new BabelTowerSelectHistoryMsg_128_4();
            msg.read(receiveData.GetMemoryStream());
            Singleton<BabelTowerMode>.Instance.UdpateRightDoor(msg);
        }

        private void Fun_128_3(INetData receiveData)
        {
            BabelTowerTransferResultMsg_128_3 msg = new BabelTowerTransferResultMsg_128_3();
            msg.read(receiveData.GetMemoryStream());
            Singleton<BabelTowerMode>.Instance.UpdateResult(msg);
        }

        /**
       * 请求巴比伦塔信息
       * */
        public void Request_128_1()
        {
            MemoryStream ms = Module_128.write_128_1();
            AppNet.gameNet.send(ms);
        }
        private void Fun_128_1(INetData data)
        {
            BabelTowerInfoMsg_128_1 msg = new BabelTowerInfoMsg_128_1();
            msg.read(data.GetMemoryStream());
            Singleton<BabelTowerMode>.Instance.UpdateInfo(msg);
        }


        /**
         * 传送功能
         * */
        private void Fun_128_2(INetData data)
        {
            BabelTowerTransferMsg_128_2 msg = new BabelTowerTransferMsg_128_2();
            msg.read(data.GetMemoryStream());
            // A nonzero code is shown through ErrorCodeManager. A zero code needs no action and
            // changes no state here.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }


        /// <summary>
        /// Writes the single byte id with Module_128.write_128_2 and sends it. Nothing here waits
        /// for a reply.
        /// </summary>
        public void Request_128_2(byte id)
        {
            MemoryStream ms = Module_128.write_128_2(id);
            AppNet.gameNet.send(ms);
        }
    }
}
