/*
 * Decodes message 76_30, whose whole body is one unsigned short result code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneMomentsReportMsg_76_30 : BaseProto
	{
		public ushort code;
		
		public ZoneMomentsReportMsg_76_30()
		{
		}
		
		/// <summary>
		/// 76*256 + 30 = 19486.
		/// </summary>
		public static int getCode()
		{
			return 19486;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
