/*
 * Decodes message 14081. Read takes the byte state and the signed canJoin, fills guildMatch, then
 * takes cheerOnStatus, fightPointRank and warZoneId. It then fills warZone and ends with the bytes
 * stage and round and the uint endTime.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildWarStateMsg_55_1 : BaseProto
	{
		public byte state;
		public int canJoin;
		public List<PCustomDataType.PGuildWarMatch> guildMatch = new List<PCustomDataType.PGuildWarMatch>();
		public int cheerOnStatus;
		public uint fightPointRank;
		public int warZoneId;
		public List<PCustomDataType.PGuildWarZone> warZone = new List<PCustomDataType.PGuildWarZone>();
		public byte stage;
		public byte round;
		public uint endTime;
		
		public GuildWarStateMsg_55_1()
		{
		}
		
		/// <summary>
		/// 55*256 + 1 = 14081.
		/// </summary>
		public static int getCode()
		{
			return 14081;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUByte(msdata);
			this.canJoin = proto_util.readInt(msdata);
			// Each later read continues from where this sequence stops, so every field after it
			// depends on guildMatch being consumed in full.
			PCustomDataType.PGuildWarMatch.readLoop(msdata, this.guildMatch);
			this.cheerOnStatus = proto_util.readInt(msdata);
			this.fightPointRank = proto_util.readUInt(msdata);
			this.warZoneId = proto_util.readInt(msdata);
			PCustomDataType.PGuildWarZone.readLoop(msdata, this.warZone);
			this.stage = proto_util.readUByte(msdata);
			this.round = proto_util.readUByte(msdata);
			this.endTime = proto_util.readUInt(msdata);
		}
	}
}
