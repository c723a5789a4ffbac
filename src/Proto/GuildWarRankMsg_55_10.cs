/*
 * Decodes message 14090: read takes rank as a ushort rather than a uint, then the uint score, and
 * last lets PGuildWarZoneGuildRank.readLoop fill list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildWarRankMsg_55_10 : BaseProto
	{
		public ushort rank;
		public uint score;
		public List<PCustomDataType.PGuildWarZoneGuildRank> list = new List<PCustomDataType.PGuildWarZoneGuildRank>();
		
		public GuildWarRankMsg_55_10()
		{
		}
		
		/// <summary>
		/// 55*256 + 10 = 14090.
		/// </summary>
		public static int getCode()
		{
			return 14090;
		}

		public void read(MemoryStream msdata)
		{
			this.rank = proto_util.readUShort(msdata);
			this.score = proto_util.readUInt(msdata);
			PCustomDataType.PGuildWarZoneGuildRank.readLoop(msdata, this.list);
		}
	}
}
