/*
 * Decodes message 34051 as one list of PKilledLog entries, read by PKilledLog.readLoop into the
 * logList allocated with the instance.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AdamTempleKilledLogMsg_133_3 : BaseProto
	{
		public List<PCustomDataType.PKilledLog> logList = new List<PCustomDataType.PKilledLog>();
		
		public AdamTempleKilledLogMsg_133_3()
		{
		}
		
		/// <summary>
		/// 133*256 + 3 = 34051.
		/// </summary>
		public static int getCode()
		{
			return 34051;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKilledLog.readLoop(msdata, this.logList);
		}
	}
}
