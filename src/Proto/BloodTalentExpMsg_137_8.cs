/*
 * Decodes message 35080 as a single list of PKeyValue entries, the same kind of list that message
 * 35078 reads second.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BloodTalentExpMsg_137_8 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> expList = new List<PCustomDataType.PKeyValue>();
		
		public BloodTalentExpMsg_137_8()
		{
		}
		
		/// <summary>
		/// 137*256 + 8 = 35080.
		/// </summary>
		public static int getCode()
		{
			return 35080;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.expList);
		}
	}
}
