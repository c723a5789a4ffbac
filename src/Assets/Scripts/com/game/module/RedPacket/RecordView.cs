/*
 * On each open, walks every list in RedPacketMode.poolList and writes one line per packet whose
 * state is 3: the sender name, a space, then the money.
 */
using System.Text;
using com.game.module.test;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// The red packets of both pools that I have grabbed (state 3), one a line.
    /// </summary>
    public class RecordView : BaseView<RecordView>
    {
        public override string url
        {
            get { return "UI/RedPacket/RecordView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        private UILabel labRecord;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = OnClickClose;
            labRecord = FindInChild<UILabel>("record");
        }

        protected override void HandleAfterOpenView()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var list in Singleton<RedPacketMode>.Instance.poolList)
            {
                foreach (PRedPacketSimple packet in list)
                {
                    if (packet.state == 3)
                    {
                        sb.Append(packet.senderName).Append(' ').Append(packet.money).Append('\n');
                    }
                }
            }
            // Drops only the final newline; with no such packet the label is empty.
            labRecord.text = sb.ToString().TrimEnd('\n');
        }
    }
}
