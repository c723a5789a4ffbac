/*
 * Shows the sender, message and amount of one red packet. OpenView(id, type) stores the id and
 * type, then opens the view. On open, the packet is looked up by id across every list in
 * RedPacketMode.poolList, so it can be found in either pool.
 */
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// One red packet of the pool in detail: sender, message and amount.
    /// </summary>
    public class CheckView : BaseView<CheckView>
    {
        public override string url
        {
            get { return "UI/RedPacket/CheckView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        private uint packetId;
        private byte openType;
        private UILabel labName;
        private UILabel labDesc;
        private UILabel labAmount;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = OnClickClose;
            labName = FindInChild<UILabel>("name");
            labDesc = FindInChild<UILabel>("desc");
            labAmount = FindInChild<UILabel>("amount");
        }

        /// <summary>
        /// type is the packet's state in the pool (3: already grabbed, shown only).
        /// </summary>
        public void OpenView(uint id, byte type)
        {
            // The fields are set before OpenView so that HandleAfterOpenView sees the new id.
            packetId = id;
            openType = type;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            PRedPacketSimple packet = null;
            foreach (var list in Singleton<RedPacketMode>.Instance.poolList)
            {
                // ?? keeps the first match, so a later list cannot replace it; the loop still
                // visits every list.
                packet = packet ?? list.Find(o => o.id == packetId);
            }
            // An id found in no list leaves all three labels empty.
            labName.text = packet != null ? packet.senderName : string.Empty;
            labDesc.text = packet != null ? packet.content : string.Empty;
            labAmount.text = packet != null ? packet.money.ToString() : string.Empty;
        }
    }
}
