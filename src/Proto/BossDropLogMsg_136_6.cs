/*
 * Decodes message 34822 as a single PBossLog list, the same payload shape as message 34050.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BossDropLogMsg_136_6 : BaseProto
	{
		public List<PCustomDataType.PBossLog> logList = new List<PCustomDataType.PBossLog>();
		
		public BossDropLogMsg_136_6()
		{
		}
		
		/// <summary>
		/// 136*256 + 6 = 34822.
		/// </summary>
		public static int getCode()
		{
			return 34822;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PBossLog.readLoop(msdata, this.logList);
		}
	}
}
