/*
 * Decodes message 15/1 as ushort code, uint id, byte page and uint num, in that order; page is
 * read with readUByte, so it holds only 0 to 255.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MallBuyGoodsMsg_15_1 : BaseProto
	{
		public ushort code;
		public uint id;
		public byte page;
		public uint num;
		
		public MallBuyGoodsMsg_15_1()
		{
		}
		
		/// <summary>
		/// 15*256 + 1 = 3841.
		/// </summary>
		public static int getCode()
		{
			return 3841;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.page = proto_util.readUByte(msdata);
			this.num = proto_util.readUInt(msdata);
		}
	}
}
