/*
 * Decodes message 76_2, one page of PZoneMessage entries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneMessageMsg_76_2 : BaseProto
	{
		public byte page;
		public byte pageSum;
		public List<PCustomDataType.PZoneMessage> message = new List<PCustomDataType.PZoneMessage>();
		
		public ZoneMessageMsg_76_2()
		{
		}
		
		/// <summary>
		/// 76*256 + 2 = 19458.
		/// </summary>
		public static int getCode()
		{
			return 19458;
		}

		public void read(MemoryStream msdata)
		{
			// Here page and pageSum are single bytes, so each holds at most 255, unlike the ushort
			// paging in 76_33 and 76_28.
			this.page = proto_util.readUByte(msdata);
			this.pageSum = proto_util.readUByte(msdata);
			PCustomDataType.PZoneMessage.readLoop(msdata, this.message);
		}
	}
}
