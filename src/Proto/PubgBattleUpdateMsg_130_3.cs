/*
 * Decodes message 130-3 as two lists read back to back: PKeyValue entries into updateList, then
 * PBattleRank entries into battleRanks.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PubgBattleUpdateMsg_130_3 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> updateList = new List<PCustomDataType.PKeyValue>();
		public List<PCustomDataType.PBattleRank> battleRanks = new List<PCustomDataType.PBattleRank>();
		
		public PubgBattleUpdateMsg_130_3()
		{
		}
		
		/// <summary>
		/// 130*256 + 3 = 33283.
		/// </summary>
		public static int getCode()
		{
			return 33283;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.updateList);
			// battleRanks begins where the first readLoop stopped, so the two calls must keep this
			// order.
			PCustomDataType.PBattleRank.readLoop(msdata, this.battleRanks);
		}
	}
}
