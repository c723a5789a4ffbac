namespace Proto
{
	using System.Collections.Generic;
	using System.IO;
	using PCustomDataType;

	/// <summary>
	/// 积分排行: a page of this season's score ranking with my place in it, the answer to
	/// ArenaMode.ApplyArenaRankingInfo (15_7: u16 page). The command is one of module 15's unused
	/// ids (see ArenaInfoMsg_15_6) and the layout was chosen from ArenaDanRankView's reads of
	/// ArenaMode (the page and page count, MePos, MeScore and the PHeroesScoreRank rows).
	/// </summary>
	public class ArenaRankingMsg_15_7 : BaseProto
	{
		public ushort page;
		public ushort pageSum;
		public uint mePos;
		public uint meScore;
		public List<PHeroesScoreRank> list = new List<PHeroesScoreRank>();
		
		public ArenaRankingMsg_15_7()
		{
		}
		
		/// <summary>
		/// 15*256 + 7 = 3847.
		/// </summary>
		public static int getCode()
		{
			return 3847;
		}

		public void read(MemoryStream msdata)
		{
			this.page = proto_util.readUShort(msdata);
			this.pageSum = proto_util.readUShort(msdata);
			this.mePos = proto_util.readUInt(msdata);
			this.meScore = proto_util.readUInt(msdata);
			PHeroesScoreRank.readLoop(msdata, this.list);
		}
	}
}
