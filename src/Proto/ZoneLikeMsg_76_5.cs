/*
 * Decodes message 76_5: an unsigned short result code, then the current hot and giftNum values,
 * both unsigned ints.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneLikeMsg_76_5 : BaseProto
	{
		public ushort code;
		public uint hot;
		public uint giftNum;
		
		public ZoneLikeMsg_76_5()
		{
		}
		
		/// <summary>
		/// 76*256 + 5 = 19461.
		/// </summary>
		public static int getCode()
		{
			return 19461;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.hot = proto_util.readUInt(msdata);
			this.giftNum = proto_util.readUInt(msdata);
		}
	}
}
