/*
 * Decodes message 135_4 into two lists, key-value updates and then PBattleRank rows, with no
 * scalar fields between them.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WildLeaderUpdateMsg_135_4 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> updateList = new List<PCustomDataType.PKeyValue>();
		public List<PCustomDataType.PBattleRank> ranks = new List<PCustomDataType.PBattleRank>();
		
		public WildLeaderUpdateMsg_135_4()
		{
		}
		
		/// <summary>
		/// 135*256 + 4 = 34564.
		/// </summary>
		public static int getCode()
		{
			return 34564;
		}

		public void read(MemoryStream msdata)
		{
			// The update list is read first, and the rank list starts wherever this readLoop
			// leaves the stream.
			PCustomDataType.PKeyValue.readLoop(msdata, this.updateList);
			PCustomDataType.PBattleRank.readLoop(msdata, this.ranks);
		}
	}
}
