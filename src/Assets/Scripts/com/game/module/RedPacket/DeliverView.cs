using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;

namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// Sending a red packet: amount, number of parts and a message, to the world or family pool.
    /// </summary>
    public class DeliverView : BaseView<DeliverView>
    {
        public override string url
        {
            get { return "UI/RedPacket/DeliverView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        /// <summary>
        /// Money type of a new packet (diamonds).
        /// </summary>
        private const uint MONEY_TYPE = 1;

        private uint packetId;
        private byte packetType;
        private UIInput inpMoney;
        private UIInput inpNum;
        private UIInput inpContent;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = OnClickClose;
            FindInChild<Button>("btn_send").onClick = OnSend;
            inpMoney = FindInChild<UIInput>("money");
            inpNum = FindInChild<UIInput>("num");
            inpContent = FindInChild<UIInput>("content");
        }

        /// <summary>
        /// id 0 sends a new packet; type 1 world, 2 family.
        /// </summary>
        public void OpenView(uint id, byte type)
        {
            packetId = id;
            packetType = type;
            OpenView();
        }

        /// <summary>
        /// Amount and parts must be whole numbers above 0, and there cannot be more parts than
        /// money.
        /// </summary>
        private void OnSend(GameObject go)
        {
            uint money;
            uint num;
            if (!uint.TryParse(inpMoney.value, out money) || !uint.TryParse(inpNum.value, out num) || money == 0 || num == 0 || num > money)
            {
                MessageManager.Show(LanguageManager.GetWord("DeliverView_Invalid"));
                return;
            }
            Singleton<RedPacketControl>.Instance.DeliverRedPacket(packetType, packetId, money, num, MONEY_TYPE, inpContent.value);
            CloseView();
        }
    }
}
