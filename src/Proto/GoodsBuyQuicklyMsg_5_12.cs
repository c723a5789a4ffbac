/*
 * Decodes message 1292, whose body is a single ushort code stored in code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsBuyQuicklyMsg_5_12 : BaseProto
	{
		public ushort code;
		
		public GoodsBuyQuicklyMsg_5_12()
		{
		}
		
		/// <summary>
		/// 5*256 + 12 = 1292.
		/// </summary>
		public static int getCode()
		{
			return 1292;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
