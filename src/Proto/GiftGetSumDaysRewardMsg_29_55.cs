/*
 * Decodes a reply made of an unsigned 16-bit code followed by an unsigned 32-bit lastRewardId.
 * Each read moves the stream past the value it took.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetSumDaysRewardMsg_29_55 : BaseProto
	{
		public ushort code;
		public uint lastRewardId;
		
		public GiftGetSumDaysRewardMsg_29_55()
		{
		}
		
		/// <summary>
		/// 29*256 + 55 = 7479.
		/// </summary>
		public static int getCode()
		{
			return 7479;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.lastRewardId = proto_util.readUInt(msdata);
		}
	}
}
