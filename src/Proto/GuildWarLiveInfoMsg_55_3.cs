/*
 * Decodes message 14083 from mixed scalars and sequences. Read takes the uints score and round,
 * then PKeyValue.readLoop fills totemInfo and PGuildWarLiveInfoGuildInfo.readLoop fills guildInfo,
 * and a signed stage comes last.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildWarLiveInfoMsg_55_3 : BaseProto
	{
		public uint score;
		public uint round;
		public List<PCustomDataType.PKeyValue> totemInfo = new List<PCustomDataType.PKeyValue>();
		public List<PCustomDataType.PGuildWarLiveInfoGuildInfo> guildInfo = new List<PCustomDataType.PGuildWarLiveInfoGuildInfo>();
		public int stage;
		
		public GuildWarLiveInfoMsg_55_3()
		{
		}
		
		/// <summary>
		/// 55*256 + 3 = 14083.
		/// </summary>
		public static int getCode()
		{
			return 14083;
		}

		public void read(MemoryStream msdata)
		{
			this.score = proto_util.readUInt(msdata);
			this.round = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.totemInfo);
			PCustomDataType.PGuildWarLiveInfoGuildInfo.readLoop(msdata, this.guildInfo);
			// Read after both sequences, so where it starts depends on how much the two readLoop
			// calls consumed.
			this.stage = proto_util.readInt(msdata);
		}
	}
}
