/*
 * Decodes message 130-2 into seven unsigned 32-bit values and then a list of PBattleRank entries
 * read into battleRanks.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PubgBattleInfoMsg_130_2 : BaseProto
	{
		public uint round;
		public uint myRank;
		public uint roleNum;
		public uint endTime;
		public uint myScore;
		public uint startTime;
		public uint killNum;
		public List<PCustomDataType.PBattleRank> battleRanks = new List<PCustomDataType.PBattleRank>();
		
		public PubgBattleInfoMsg_130_2()
		{
		}
		
		/// <summary>
		/// 130*256 + 2 = 33282.
		/// </summary>
		public static int getCode()
		{
			return 33282;
		}

		public void read(MemoryStream msdata)
		{
			this.round = proto_util.readUInt(msdata);
			this.myRank = proto_util.readUInt(msdata);
			this.roleNum = proto_util.readUInt(msdata);
			this.endTime = proto_util.readUInt(msdata);
			this.myScore = proto_util.readUInt(msdata);
			// startTime comes after endTime and myScore in the body, so field order here follows
			// the wire and not the order of the times.
			this.startTime = proto_util.readUInt(msdata);
			this.killNum = proto_util.readUInt(msdata);
			// battleRanks is last, so readLoop starts only after all seven fixed-width fields have
			// been read.
			PCustomDataType.PBattleRank.readLoop(msdata, this.battleRanks);
		}
	}
}
