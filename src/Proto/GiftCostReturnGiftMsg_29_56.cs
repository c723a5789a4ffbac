/*
 * Decodes a message whose body is a single list of PCostReturnGift entries.
 * PCostReturnGift.readLoop fills them into the list created when the object is constructed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftCostReturnGiftMsg_29_56 : BaseProto
	{
		public List<PCustomDataType.PCostReturnGift> list = new List<PCustomDataType.PCostReturnGift>();
		
		public GiftCostReturnGiftMsg_29_56()
		{
		}
		
		/// <summary>
		/// 29*256 + 56 = 7480.
		/// </summary>
		public static int getCode()
		{
			return 7480;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PCostReturnGift.readLoop(msdata, this.list);
		}
	}
}
