/*
 * Decodes message 76_23: an unsigned short result code and then the unsigned moment id, read in
 * that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneDelMomentsMsg_76_23 : BaseProto
	{
		public ushort code;
		public uint momentId;
		
		public ZoneDelMomentsMsg_76_23()
		{
		}
		
		/// <summary>
		/// 76*256 + 23 = 19479.
		/// </summary>
		public static int getCode()
		{
			return 19479;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.momentId = proto_util.readUInt(msdata);
		}
	}
}
