/*
 * Decodes a reply made of a 16-bit code followed by an unsigned 32-bit days value, consumed from
 * the stream in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetTotalPayRewardMsg_29_108 : BaseProto
	{
		public ushort code;
		public uint days;
		
		public GiftGetTotalPayRewardMsg_29_108()
		{
		}
		
		/// <summary>
		/// 29*256 + 108 = 7532.
		/// </summary>
		public static int getCode()
		{
			return 7532;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.days = proto_util.readUInt(msdata);
		}
	}
}
