/*
 * Decodes the challenge lord overview: four scalars, four looped ranking lists, then endTime, all
 * read in one fixed sequence from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ChallengeLordInfoMsg_127_1 : BaseProto
	{
		public uint bossHp;
		public ushort code;
		public uint maxStimulateTimes;
		public uint stimulateTimes;
		public List<PCustomDataType.PChallengeLordRankRole> personalRanks = new List<PCustomDataType.PChallengeLordRankRole>();
		public List<PCustomDataType.PChallengeLordRankRole> personalInfo = new List<PCustomDataType.PChallengeLordRankRole>();
		public List<PCustomDataType.PChallengeLordRankGuild> guildRanks = new List<PCustomDataType.PChallengeLordRankGuild>();
		public List<PCustomDataType.PChallengeLordRankGuild> guildInfo = new List<PCustomDataType.PChallengeLordRankGuild>();
		public int endTime;
		
		public ChallengeLordInfoMsg_127_1()
		{
		}
		
		/// <summary>
		/// 127*256 + 1 = 32513.
		/// </summary>
		public static int getCode()
		{
			return 32513;
		}

		public void read(MemoryStream msdata)
		{
			this.bossHp = proto_util.readUInt(msdata);
			this.code = proto_util.readUShort(msdata);
			this.maxStimulateTimes = proto_util.readUInt(msdata);
			this.stimulateTimes = proto_util.readUInt(msdata);
			// personalRanks and personalInfo share the role entry type, and guildRanks and
			// guildInfo share the guild entry type. Only call order decides which list gets
			// filled, so reordering these four lines mixes them up without any error.
			PCustomDataType.PChallengeLordRankRole.readLoop(msdata, this.personalRanks);
			PCustomDataType.PChallengeLordRankRole.readLoop(msdata, this.personalInfo);
			PCustomDataType.PChallengeLordRankGuild.readLoop(msdata, this.guildRanks);
			PCustomDataType.PChallengeLordRankGuild.readLoop(msdata, this.guildInfo);
			// endTime is read after all four lists and is a signed int, unlike the unsigned
			// counters above.
			this.endTime = proto_util.readInt(msdata);
		}
	}
}
