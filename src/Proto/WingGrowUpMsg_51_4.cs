/*
 * Decodes message 51_4, whose body is one unsigned short result code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WingGrowUpMsg_51_4 : BaseProto
	{
		public ushort code;
		
		public WingGrowUpMsg_51_4()
		{
		}
		
		/// <summary>
		/// 51*256 + 4 = 13060.
		/// </summary>
		public static int getCode()
		{
			return 13060;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
