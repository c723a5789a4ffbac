/*
 * Decodes a message whose body is a single list of PHundredGift entries. PHundredGift.readLoop
 * fills them into the list built at construction.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftHundredInfoMsg_29_72 : BaseProto
	{
		public List<PCustomDataType.PHundredGift> list = new List<PCustomDataType.PHundredGift>();
		
		public GiftHundredInfoMsg_29_72()
		{
		}
		
		/// <summary>
		/// 29*256 + 72 = 7496.
		/// </summary>
		public static int getCode()
		{
			return 7496;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PHundredGift.readLoop(msdata, this.list);
		}
	}
}
