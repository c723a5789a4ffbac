/*
 * Decodes a reply made of two unsigned 16-bit values, code first and then lucky. Both have the
 * same width, so only the order of the reads keeps them from being swapped.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftActRouletteGetRewardMsg_29_138 : BaseProto
	{
		public ushort code;
		public ushort lucky;
		
		public GiftActRouletteGetRewardMsg_29_138()
		{
		}
		
		/// <summary>
		/// 29*256 + 138 = 7562.
		/// </summary>
		public static int getCode()
		{
			return 7562;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.lucky = proto_util.readUShort(msdata);
		}
	}
}
