using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// Red packet commands (module 27): the pools, grabbing, the main-view packet and sending.
    /// </summary>
    public class RedPacketControl : BaseControl<RedPacketControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(6912, Fun_27_0);//27-0
            AppNet.main.addCMD(6913, Fun_27_1);//27-1
            AppNet.main.addCMD(6914, Fun_27_2);//27-2
            AppNet.main.addCMD(6915, Fun_27_3);//27-3
        }

        public void RequestForRedPacketPoolMsg()
        {
            AppNet.gameNet.send(Module_27.write_27_0());
        }

        /// <summary>
        /// Grabs a packet. The request carries the id in one byte, so pool ids are 1 to 255.
        /// </summary>
        public void SnatchRedPacket(uint id)
        {
            AppNet.gameNet.send(Module_27.write_27_1((byte)id));
        }

        /// <summary>
        /// Sends a red packet to the world (type 1) or family (type 2) pool: a held packet by id,
        /// or a new one (id 0) of money shared into num parts.
        /// </summary>
        public void DeliverRedPacket(byte type, uint id, uint money, uint num, uint moneyType, string content)
        {
            AppNet.gameNet.send(Module_27.write_27_3(type, id, money, num, moneyType, content));
        }

        //红包池
        private void Fun_27_0(INetData data)
        {
            RedPacketPoolMsg_27_0 msg = new RedPacketPoolMsg_27_0();
            msg.read(data.GetMemoryStream());
            Singleton<RedPacketMode>.Instance.SetPool(msg.remainTimes, msg.worldList, msg.familyList);
        }

        //抢红包
        private void Fun_27_1(INetData data)
        {
            RedPacketTakeMsg_27_1 msg = new RedPacketTakeMsg_27_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<RedPacketMode>.Instance.TakeSucceed(msg.id, msg.money);
            RequestForRedPacketPoolMsg();
        }

        //主界面红包
        private void Fun_27_2(INetData data)
        {
            RedPacketNewMsg_27_2 msg = new RedPacketNewMsg_27_2();
            msg.read(data.GetMemoryStream());
            Singleton<RedPacketMode>.Instance.SetMainViewPacket(msg.id);
        }

        //发红包
        private void Fun_27_3(INetData data)
        {
            RedPacketDeliverMsg_27_3 msg = new RedPacketDeliverMsg_27_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            RequestForRedPacketPoolMsg();
        }
    }
}
