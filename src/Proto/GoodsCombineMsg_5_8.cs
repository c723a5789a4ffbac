/*
 * Decodes message 1288, whose body is only a ushort code, read into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsCombineMsg_5_8 : BaseProto
	{
		public ushort code;
		
		public GoodsCombineMsg_5_8()
		{
		}
		
		/// <summary>
		/// 5*256 + 8 = 1288.
		/// </summary>
		public static int getCode()
		{
			return 1288;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
