/*
 * Decodes message 1296: a ushort code, a byte repos, a uint bagCd and a byte count, in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsOpenPosMsg_5_16 : BaseProto
	{
		public ushort code;
		public byte repos;
		public uint bagCd;
		/// <summary>
		/// Read as one byte, so it can only hold 0 to 255.
		/// </summary>
		public byte count;
		
		public GoodsOpenPosMsg_5_16()
		{
		}
		
		/// <summary>
		/// 5*256 + 16 = 1296.
		/// </summary>
		public static int getCode()
		{
			return 1296;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.repos = proto_util.readUByte(msdata);
			this.bagCd = proto_util.readUInt(msdata);
			this.count = proto_util.readUByte(msdata);
		}
	}
}
