/*
 * Fills logList through PBossLog.readLoop. The list is created once and read does not clear it
 * first.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WildLeaderDropLogMsg_135_2 : BaseProto
	{
		public List<PCustomDataType.PBossLog> logList = new List<PCustomDataType.PBossLog>();
		
		public WildLeaderDropLogMsg_135_2()
		{
		}
		
		/// <summary>
		/// 135*256 + 2 = 34562.
		/// </summary>
		public static int getCode()
		{
			return 34562;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PBossLog.readLoop(msdata, this.logList);
		}
	}
}
