/*
 * Decodes a ranking as a run of PDungeonLiveRank entries into list, with each entry parsed by
 * PDungeonLiveRank.readLoop. The list starts empty rather than null.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonLiveRankMsg_8_57 : BaseProto
	{
		public List<PCustomDataType.PDungeonLiveRank> list = new List<PCustomDataType.PDungeonLiveRank>();
		
		public DungeonLiveRankMsg_8_57()
		{
		}
		
		/// <summary>
		/// 8*256 + 57 = 2105.
		/// </summary>
		public static int getCode()
		{
			return 2105;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PDungeonLiveRank.readLoop(msdata, this.list);
		}
	}
}
