/*
 * Decodes reply 20-3, whose whole body is one unsigned 16-bit value stored in code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RankWorshipMsg_20_3 : BaseProto
	{
		public ushort code;
		
		public RankWorshipMsg_20_3()
		{
		}
		
		/// <summary>
		/// 20*256 + 3 = 5123.
		/// </summary>
		public static int getCode()
		{
			return 5123;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
