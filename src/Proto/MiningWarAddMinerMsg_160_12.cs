/*
 * Decodes message 160/12, whose whole payload is a PMiningWarMiner sequence put into add by
 * PMiningWarMiner.readLoop; 160/4 carries the same entry type in list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarAddMinerMsg_160_12 : BaseProto
	{
		public List<PCustomDataType.PMiningWarMiner> add = new List<PCustomDataType.PMiningWarMiner>();
		
		public MiningWarAddMinerMsg_160_12()
		{
		}
		
		/// <summary>
		/// 160*256 + 12 = 40972.
		/// </summary>
		public static int getCode()
		{
			return 40972;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMiningWarMiner.readLoop(msdata, this.add);
		}
	}
}
