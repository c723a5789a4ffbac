/*
 * Decodes the campfire roll ranking. The whole body is one looped sequence of PRollRank entries
 * that readLoop reads into list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CampfireRollRankMsg_142_9 : BaseProto
	{
		public List<PCustomDataType.PRollRank> list = new List<PCustomDataType.PRollRank>();
		
		public CampfireRollRankMsg_142_9()
		{
		}
		
		/// <summary>
		/// 142*256 + 9 = 36361.
		/// </summary>
		public static int getCode()
		{
			return 36361;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PRollRank.readLoop(msdata, this.list);
		}
	}
}
