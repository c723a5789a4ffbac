/*
 * Decodes message 35587 as one list of PKeyValue entries, read by PKeyValue.readLoop into the list
 * field allocated with the instance.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BubbleBossHpRateRewardsMsg_139_3 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		
		public BubbleBossHpRateRewardsMsg_139_3()
		{
		}
		
		/// <summary>
		/// 139*256 + 3 = 35587.
		/// </summary>
		public static int getCode()
		{
			return 35587;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.list);
		}
	}
}
