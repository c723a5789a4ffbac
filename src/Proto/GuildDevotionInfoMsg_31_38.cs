/*
 * Decodes message 7974: read takes two uints in order, totalDevotion then devotion. Both are
 * unsigned, so neither can come out negative.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildDevotionInfoMsg_31_38 : BaseProto
	{
		public uint totalDevotion;
		public uint devotion;
		
		public GuildDevotionInfoMsg_31_38()
		{
		}
		
		/// <summary>
		/// 31*256 + 38 = 7974.
		/// </summary>
		public static int getCode()
		{
			return 7974;
		}

		public void read(MemoryStream msdata)
		{
			this.totalDevotion = proto_util.readUInt(msdata);
			this.devotion = proto_util.readUInt(msdata);
		}
	}
}
