/*
 * Decodes message 1302, whose entire body is one ushort code read into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsPutinStoreMsg_5_22 : BaseProto
	{
		public ushort code;
		
		public GoodsPutinStoreMsg_5_22()
		{
		}
		
		/// <summary>
		/// 5*256 + 22 = 1302.
		/// </summary>
		public static int getCode()
		{
			return 1302;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
