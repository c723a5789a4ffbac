/*
 * Decodes five fields in order: ushort code, uint groupId, uint goodsId, ushort pos, and a bool
 * isOnekey read last. The widths are mixed, so the order is binding: swapping any two calls shifts
 * every later field.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ElemSoulInlayMsg_148_5 : BaseProto
	{
		public ushort code;
		public uint groupId;
		public uint goodsId;
		public ushort pos;
		public bool isOnekey;
		
		public ElemSoulInlayMsg_148_5()
		{
		}
		
		/// <summary>
		/// 148*256 + 5 = 37893.
		/// </summary>
		public static int getCode()
		{
			return 37893;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.groupId = proto_util.readUInt(msdata);
			this.goodsId = proto_util.readUInt(msdata);
			this.pos = proto_util.readUShort(msdata);
			this.isOnekey = proto_util.readBool(msdata);
		}
	}
}
