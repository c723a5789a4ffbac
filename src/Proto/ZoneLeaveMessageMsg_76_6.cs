/*
 * Decodes message 76_6: an unsigned short result code, then a list of PZoneMessage entries filled
 * by readLoop.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneLeaveMessageMsg_76_6 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PZoneMessage> message = new List<PCustomDataType.PZoneMessage>();
		
		public ZoneLeaveMessageMsg_76_6()
		{
		}
		
		/// <summary>
		/// 76*256 + 6 = 19462.
		/// </summary>
		public static int getCode()
		{
			return 19462;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PZoneMessage.readLoop(msdata, this.message);
		}
	}
}
