/*
 * Decodes a block of PBattleRank entries into battleRanks and then a uint myRank; this is the same
 * pair of reads found in the middle of StarCraftInfoMsg_131_1.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarCraftRankUpdateMsg_131_2 : BaseProto
	{
		public List<PCustomDataType.PBattleRank> battleRanks = new List<PCustomDataType.PBattleRank>();
		public uint myRank;
		
		public StarCraftRankUpdateMsg_131_2()
		{
		}
		
		/// <summary>
		/// 131*256 + 2 = 33538.
		/// </summary>
		public static int getCode()
		{
			return 33538;
		}

		/// <summary>
		/// The list comes first, so myRank is read only after the whole block has been consumed.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PBattleRank.readLoop(msdata, this.battleRanks);
			this.myRank = proto_util.readUInt(msdata);
		}
	}
}
