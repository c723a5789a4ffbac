/*
 * Decodes message 34050 as nothing but a list of PBossLog entries, handing the preallocated
 * logList to PBossLog.readLoop.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AdamTempleDropLogMsg_133_2 : BaseProto
	{
		public List<PCustomDataType.PBossLog> logList = new List<PCustomDataType.PBossLog>();
		
		public AdamTempleDropLogMsg_133_2()
		{
		}
		
		/// <summary>
		/// 133*256 + 2 = 34050.
		/// </summary>
		public static int getCode()
		{
			return 34050;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PBossLog.readLoop(msdata, this.logList);
		}
	}
}
