/*
 * Decodes message 160/10, whose whole payload is a sequence of PMiningPillageLog entries that
 * PMiningPillageLog.readLoop puts into list, which starts empty before read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarPillagedLogMsg_160_10 : BaseProto
	{
		public List<PCustomDataType.PMiningPillageLog> list = new List<PCustomDataType.PMiningPillageLog>();
		
		public MiningWarPillagedLogMsg_160_10()
		{
		}
		
		/// <summary>
		/// 160*256 + 10 = 40970.
		/// </summary>
		public static int getCode()
		{
			return 40970;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMiningPillageLog.readLoop(msdata, this.list);
		}
	}
}
