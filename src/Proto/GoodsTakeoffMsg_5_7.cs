/*
 * Decodes message 1287, whose whole body is one ushort code that read takes from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsTakeoffMsg_5_7 : BaseProto
	{
		public ushort code;
		
		public GoodsTakeoffMsg_5_7()
		{
		}
		
		/// <summary>
		/// 5*256 + 7 = 1287.
		/// </summary>
		public static int getCode()
		{
			return 1287;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
