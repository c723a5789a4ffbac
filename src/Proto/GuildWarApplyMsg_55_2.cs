/*
 * Decodes message 14082: read takes an unsigned fightPointRank and then a signed warZoneId, the
 * one field read through readInt.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildWarApplyMsg_55_2 : BaseProto
	{
		public uint fightPointRank;
		public int warZoneId;
		
		public GuildWarApplyMsg_55_2()
		{
		}
		
		/// <summary>
		/// 55*256 + 2 = 14082.
		/// </summary>
		public static int getCode()
		{
			return 14082;
		}

		public void read(MemoryStream msdata)
		{
			this.fightPointRank = proto_util.readUInt(msdata);
			this.warZoneId = proto_util.readInt(msdata);
		}
	}
}
