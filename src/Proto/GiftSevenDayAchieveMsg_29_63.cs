/*
 * Decodes message 7487: a list of PAchieve entries, a signed int openDays, then a list of
 * PSevenDayDailyReward entries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftSevenDayAchieveMsg_29_63 : BaseProto
	{
		public List<PCustomDataType.PAchieve> list = new List<PCustomDataType.PAchieve>();
		public int openDays;
		public List<PCustomDataType.PSevenDayDailyReward> dailyReward = new List<PCustomDataType.PSevenDayDailyReward>();
		
		public GiftSevenDayAchieveMsg_29_63()
		{
		}
		
		/// <summary>
		/// 29*256 + 63 = 7487.
		/// </summary>
		public static int getCode()
		{
			return 7487;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PAchieve.readLoop(msdata, this.list);
			// openDays sits between two variable-length lists, so it can only be found after every
			// PAchieve entry has been read.
			this.openDays = proto_util.readInt(msdata);
			PCustomDataType.PSevenDayDailyReward.readLoop(msdata, this.dailyReward);
		}
	}
}
