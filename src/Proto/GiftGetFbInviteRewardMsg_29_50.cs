/*
 * Decodes a reply made of two unsigned 16-bit values, code then id. Both have the same width, so
 * swapping the reads would exchange them without any error.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetFbInviteRewardMsg_29_50 : BaseProto
	{
		public ushort code;
		public ushort id;
		
		public GiftGetFbInviteRewardMsg_29_50()
		{
		}
		
		/// <summary>
		/// 29*256 + 50 = 7474.
		/// </summary>
		public static int getCode()
		{
			return 7474;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUShort(msdata);
		}
	}
}
