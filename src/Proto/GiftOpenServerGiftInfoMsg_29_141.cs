/*
 * Decodes message 7565. Its body is made only of POpenServerGift entries, which
 * POpenServerGift.readLoop fills into giftList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftOpenServerGiftInfoMsg_29_141 : BaseProto
	{
		/// <summary>
		/// Created with the object, so read always has a list to hand over.
		/// </summary>
		public List<PCustomDataType.POpenServerGift> giftList = new List<PCustomDataType.POpenServerGift>();
		
		public GiftOpenServerGiftInfoMsg_29_141()
		{
		}
		
		/// <summary>
		/// 29*256 + 141 = 7565.
		/// </summary>
		public static int getCode()
		{
			return 7565;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.POpenServerGift.readLoop(msdata, this.giftList);
		}
	}
}
