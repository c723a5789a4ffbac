/*
 * Decodes message 160/6 in an order unlike its neighbours: uint isWin first, then a PKeyValue
 * sequence into rewards, and only then the ushort code and uint pillageRemainTimes. Moving code to
 * the front, as in 160/5, would misread the message.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarPillageResultMsg_160_6 : BaseProto
	{
		public uint isWin;
		public List<PCustomDataType.PKeyValue> rewards = new List<PCustomDataType.PKeyValue>();
		public ushort code;
		public uint pillageRemainTimes;
		
		public MiningWarPillageResultMsg_160_6()
		{
		}
		
		/// <summary>
		/// 160*256 + 6 = 40966.
		/// </summary>
		public static int getCode()
		{
			return 40966;
		}

		public void read(MemoryStream msdata)
		{
			this.isWin = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.rewards);
			this.code = proto_util.readUShort(msdata);
			this.pillageRemainTimes = proto_util.readUInt(msdata);
		}
	}
}
