/*
 * Decodes message 7546. Its body holds only PPassportTarget entries in upList, the same entry type
 * that message 7544 carries in taskList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftUpdatePassportTargetMsg_29_122 : BaseProto
	{
		public List<PCustomDataType.PPassportTarget> upList = new List<PCustomDataType.PPassportTarget>();
		
		public GiftUpdatePassportTargetMsg_29_122()
		{
		}
		
		/// <summary>
		/// 29*256 + 122 = 7546.
		/// </summary>
		public static int getCode()
		{
			return 7546;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PPassportTarget.readLoop(msdata, this.upList);
		}
	}
}
