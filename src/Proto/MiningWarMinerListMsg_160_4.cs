/*
 * Decodes message 160/4, whose whole payload is a sequence of PMiningWarMiner entries that
 * PMiningWarMiner.readLoop puts into list, initialised empty beforehand.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarMinerListMsg_160_4 : BaseProto
	{
		public List<PCustomDataType.PMiningWarMiner> list = new List<PCustomDataType.PMiningWarMiner>();
		
		public MiningWarMinerListMsg_160_4()
		{
		}
		
		/// <summary>
		/// 160*256 + 4 = 40964.
		/// </summary>
		public static int getCode()
		{
			return 40964;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMiningWarMiner.readLoop(msdata, this.list);
		}
	}
}
