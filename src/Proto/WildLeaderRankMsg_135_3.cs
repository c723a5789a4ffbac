/*
 * Decodes message 135_3: the player's own damage and rank, a list of PBattleRank rows, then a
 * reborn time, all read in sequence from one stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WildLeaderRankMsg_135_3 : BaseProto
	{
		public uint myDamage;
		public uint myRank;
		public List<PCustomDataType.PBattleRank> ranks = new List<PCustomDataType.PBattleRank>();
		public uint rebornTime;
		
		public WildLeaderRankMsg_135_3()
		{
		}
		
		/// <summary>
		/// 135*256 + 3 = 34563.
		/// </summary>
		public static int getCode()
		{
			return 34563;
		}

		public void read(MemoryStream msdata)
		{
			this.myDamage = proto_util.readUInt(msdata);
			this.myRank = proto_util.readUInt(msdata);
			// rebornTime comes after the whole rank list, so it is read only once readLoop has
			// finished with all the rows.
			PCustomDataType.PBattleRank.readLoop(msdata, this.ranks);
			this.rebornTime = proto_util.readUInt(msdata);
		}
	}
}
