/*
 * Decodes message 76_24: an unsigned short result code and then the unsigned moment id, read in
 * that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneLikeMomentsMsg_76_24 : BaseProto
	{
		public ushort code;
		public uint momentId;
		
		public ZoneLikeMomentsMsg_76_24()
		{
		}
		
		/// <summary>
		/// 76*256 + 24 = 19480.
		/// </summary>
		public static int getCode()
		{
			return 19480;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.momentId = proto_util.readUInt(msdata);
		}
	}
}
