/*
 * Decodes message 76_3, whose body is one unsigned short result code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneEnterMsg_76_3 : BaseProto
	{
		public ushort code;
		
		public ZoneEnterMsg_76_3()
		{
		}
		
		/// <summary>
		/// 76*256 + 3 = 19459.
		/// </summary>
		public static int getCode()
		{
			return 19459;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
