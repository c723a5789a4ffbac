/*
 * Decodes rankList by handing the stream to PMysteriousPlaceRank.readLoop. The list is allocated
 * at construction, so it can be iterated before read without a null check.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonMysteriousPlaceRankMsg_8_78 : BaseProto
	{
		public List<PCustomDataType.PMysteriousPlaceRank> rankList = new List<PCustomDataType.PMysteriousPlaceRank>();
		
		public DungeonMysteriousPlaceRankMsg_8_78()
		{
		}
		
		/// <summary>
		/// 8*256 + 78 = 2126.
		/// </summary>
		public static int getCode()
		{
			return 2126;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMysteriousPlaceRank.readLoop(msdata, this.rankList);
		}
	}
}
