namespace Proto
{
	using System.Collections.Generic;
	using System.IO;
	using PCustomDataType;

	/// <summary>
	/// 历史排行: a page of the last season's score ranking, my place in it and the season's start
	/// and end (unix seconds), the answer to ArenaMode.ApplyArenaLastRankingInfo (15_8: u16 page).
	/// The command is one of module 15's unused ids (see ArenaInfoMsg_15_6) and the layout was
	/// chosen from ArenaDanRankView's reads of ArenaMode's Last* fields.
	/// </summary>
	public class ArenaLastRankingMsg_15_8 : BaseProto
	{
		public ushort page;
		public ushort pageSum;
		public uint mePos;
		public uint meScore;
		public uint startTime;
		public uint endTime;
		public List<PHeroesScoreRank> list = new List<PHeroesScoreRank>();
		
		public ArenaLastRankingMsg_15_8()
		{
		}
		
		/// <summary>
		/// 15*256 + 8 = 3848.
		/// </summary>
		public static int getCode()
		{
			return 3848;
		}

		public void read(MemoryStream msdata)
		{
			this.page = proto_util.readUShort(msdata);
			this.pageSum = proto_util.readUShort(msdata);
			this.mePos = proto_util.readUInt(msdata);
			this.meScore = proto_util.readUInt(msdata);
			this.startTime = proto_util.readUInt(msdata);
			this.endTime = proto_util.readUInt(msdata);
			PHeroesScoreRank.readLoop(msdata, this.list);
		}
	}
}
