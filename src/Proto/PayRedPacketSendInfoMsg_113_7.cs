/*
 * Decodes reply 28935: channel as a uint, then page and totalPage as single bytes, each limited to
 * 0..255. list is filled last via PSendPayRedPacket.readLoop, starting only after both page bytes.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayRedPacketSendInfoMsg_113_7 : BaseProto
	{
		public uint channel;
		public byte page;
		public byte totalPage;
		public List<PCustomDataType.PSendPayRedPacket> list = new List<PCustomDataType.PSendPayRedPacket>();
		
		public PayRedPacketSendInfoMsg_113_7()
		{
		}
		
		/// <summary>
		/// 113*256 + 7 = 28935.
		/// </summary>
		public static int getCode()
		{
			return 28935;
		}

		public void read(MemoryStream msdata)
		{
			this.channel = proto_util.readUInt(msdata);
			this.page = proto_util.readUByte(msdata);
			this.totalPage = proto_util.readUByte(msdata);
			PCustomDataType.PSendPayRedPacket.readLoop(msdata, this.list);
		}
	}
}
