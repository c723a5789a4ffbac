/*
 * Decodes message 1285, whose entire body is one ushort code read into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsSaleMsg_5_5 : BaseProto
	{
		public ushort code;
		
		public GoodsSaleMsg_5_5()
		{
		}
		
		/// <summary>
		/// 5*256 + 5 = 1285.
		/// </summary>
		public static int getCode()
		{
			return 1285;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
