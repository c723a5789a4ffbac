/*
 * Decodes a reply made of two unsigned 16-bit values, code then id. They have the same width, so
 * only the order of the reads tells them apart.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetGrowFundRewardMsg_29_12 : BaseProto
	{
		public ushort code;
		public ushort id;
		
		public GiftGetGrowFundRewardMsg_29_12()
		{
		}
		
		/// <summary>
		/// 29*256 + 12 = 7436.
		/// </summary>
		public static int getCode()
		{
			return 7436;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUShort(msdata);
		}
	}
}
