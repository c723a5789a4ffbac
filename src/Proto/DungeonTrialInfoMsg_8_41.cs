/*
 * Decodes a run of PTrialInfo entries into info via PTrialInfo.readLoop. The list is created up
 * front, so it is empty rather than null before read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonTrialInfoMsg_8_41 : BaseProto
	{
		public List<PCustomDataType.PTrialInfo> info = new List<PCustomDataType.PTrialInfo>();
		
		public DungeonTrialInfoMsg_8_41()
		{
		}
		
		/// <summary>
		/// 8*256 + 41 = 2089.
		/// </summary>
		public static int getCode()
		{
			return 2089;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PTrialInfo.readLoop(msdata, this.info);
		}
	}
}
