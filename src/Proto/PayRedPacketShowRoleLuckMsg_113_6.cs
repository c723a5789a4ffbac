/*
 * Decodes message 113-6 by reading a list of PRecvPacketRole entries and then six unsigned 32-bit
 * counters, filling the public fields in wire order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayRedPacketShowRoleLuckMsg_113_6 : BaseProto
	{
		public List<PCustomDataType.PRecvPacketRole> list = new List<PCustomDataType.PRecvPacketRole>();
		public uint packetId;
		public uint page;
		public uint totalPage;
		public uint bestId;
		public uint recvNum;
		public uint totalNum;
		
		public PayRedPacketShowRoleLuckMsg_113_6()
		{
		}
		
		/// <summary>
		/// 113*256 + 6 = 28934.
		/// </summary>
		public static int getCode()
		{
			return 28934;
		}

		public void read(MemoryStream msdata)
		{
			// The list comes first in the body, so readLoop must consume all its entries before
			// packetId is read; reordering these calls would shift every later field.
			PCustomDataType.PRecvPacketRole.readLoop(msdata, this.list);
			this.packetId = proto_util.readUInt(msdata);
			this.page = proto_util.readUInt(msdata);
			this.totalPage = proto_util.readUInt(msdata);
			this.bestId = proto_util.readUInt(msdata);
			this.recvNum = proto_util.readUInt(msdata);
			this.totalNum = proto_util.readUInt(msdata);
		}
	}
}
