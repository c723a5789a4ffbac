/*
 * Decodes message 53/8, whose only content is a sequence of PActivityStatus entries;
 * PActivityStatus.readLoop puts them into activityList, which is created empty so callers never
 * see null.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class LivenessActivityStatusMsg_53_8 : BaseProto
	{
		public List<PCustomDataType.PActivityStatus> activityList = new List<PCustomDataType.PActivityStatus>();
		
		public LivenessActivityStatusMsg_53_8()
		{
		}
		
		/// <summary>
		/// 53*256 + 8 = 13576.
		/// </summary>
		public static int getCode()
		{
			return 13576;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PActivityStatus.readLoop(msdata, this.activityList);
		}
	}
}
