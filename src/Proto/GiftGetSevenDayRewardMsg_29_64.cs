/*
 * Decodes a reply made of two unsigned 16-bit values, code then id. They have equal width, so only
 * the read order keeps them from being swapped.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetSevenDayRewardMsg_29_64 : BaseProto
	{
		public ushort code;
		public ushort id;
		
		public GiftGetSevenDayRewardMsg_29_64()
		{
		}
		
		/// <summary>
		/// 29*256 + 64 = 7488.
		/// </summary>
		public static int getCode()
		{
			return 7488;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUShort(msdata);
		}
	}
}
