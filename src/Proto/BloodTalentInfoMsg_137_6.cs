/*
 * Decodes message 35078 as two back-to-back lists, PKvt entries first and PKeyValue entries
 * second. The second list decodes correctly only after the first has consumed its elements.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BloodTalentInfoMsg_137_6 : BaseProto
	{
		public List<PCustomDataType.PKvt> list = new List<PCustomDataType.PKvt>();
		public List<PCustomDataType.PKeyValue> expList = new List<PCustomDataType.PKeyValue>();
		
		public BloodTalentInfoMsg_137_6()
		{
		}
		
		/// <summary>
		/// 137*256 + 6 = 35078.
		/// </summary>
		public static int getCode()
		{
			return 35078;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKvt.readLoop(msdata, this.list);
			PCustomDataType.PKeyValue.readLoop(msdata, this.expList);
		}
	}
}
