/*
 * Decodes message 1312, whose body is a single ushort code with no further fields to read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsGetDrawGiftGoodsMsg_5_32 : BaseProto
	{
		public ushort code;
		
		public GoodsGetDrawGiftGoodsMsg_5_32()
		{
		}
		
		/// <summary>
		/// 5*256 + 32 = 1312.
		/// </summary>
		public static int getCode()
		{
			return 1312;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
