/*
 * Decodes message 15/3 as five fields read in fixed order: ushort code, uint id, byte page, uint
 * restServerNum and uint giveMax. The same id-then-page pair appears in 15/1 and 15/5, each
 * followed by different fields.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MallGiveGoodsMsg_15_3 : BaseProto
	{
		public ushort code;
		public uint id;
		public byte page;
		public uint restServerNum;
		public uint giveMax;
		
		public MallGiveGoodsMsg_15_3()
		{
		}
		
		/// <summary>
		/// 15*256 + 3 = 3843.
		/// </summary>
		public static int getCode()
		{
			return 3843;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.page = proto_util.readUByte(msdata);
			this.restServerNum = proto_util.readUInt(msdata);
			this.giveMax = proto_util.readUInt(msdata);
		}
	}
}
