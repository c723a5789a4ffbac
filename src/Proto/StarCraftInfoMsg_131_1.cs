/*
 * Decodes startTime and endTime, a block of PBattleRank entries into battleRanks, myRank, and then
 * a block of PRoleSurfaceInfo entries into finalWinner.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarCraftInfoMsg_131_1 : BaseProto
	{
		public uint startTime;
		public int endTime;
		public List<PCustomDataType.PBattleRank> battleRanks = new List<PCustomDataType.PBattleRank>();
		public uint myRank;
		public List<PCustomDataType.PRoleSurfaceInfo> finalWinner = new List<PCustomDataType.PRoleSurfaceInfo>();
		
		public StarCraftInfoMsg_131_1()
		{
		}
		
		/// <summary>
		/// 131*256 + 1 = 33537.
		/// </summary>
		public static int getCode()
		{
			return 33537;
		}

		public void read(MemoryStream msdata)
		{
			this.startTime = proto_util.readUInt(msdata);
			// endTime is read as a signed int, while startTime is unsigned.
			this.endTime = proto_util.readInt(msdata);
			PCustomDataType.PBattleRank.readLoop(msdata, this.battleRanks);
			// myRank sits between the two list blocks, so it only lines up if the battleRanks read
			// consumes exactly its own entries.
			this.myRank = proto_util.readUInt(msdata);
			PCustomDataType.PRoleSurfaceInfo.readLoop(msdata, this.finalWinner);
		}
	}
}
