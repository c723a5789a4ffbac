/*
 * Decodes a message made of two unsigned 32-bit values, sum then lastRewardId, which are told
 * apart only by the order in which they are read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftLoginSumDaysInfoMsg_29_54 : BaseProto
	{
		public uint sum;
		public uint lastRewardId;
		
		public GiftLoginSumDaysInfoMsg_29_54()
		{
		}
		
		/// <summary>
		/// 29*256 + 54 = 7478.
		/// </summary>
		public static int getCode()
		{
			return 7478;
		}

		public void read(MemoryStream msdata)
		{
			this.sum = proto_util.readUInt(msdata);
			this.lastRewardId = proto_util.readUInt(msdata);
		}
	}
}
