/*
 * Decodes message 7498. Its body consists only of PRechargeGift entries, read by that type's loop
 * reader into list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftRechargeGiftMsg_29_74 : BaseProto
	{
		/// <summary>
		/// Built with the object, so readLoop has a list to fill.
		/// </summary>
		public List<PCustomDataType.PRechargeGift> list = new List<PCustomDataType.PRechargeGift>();
		
		public GiftRechargeGiftMsg_29_74()
		{
		}
		
		/// <summary>
		/// 29*256 + 74 = 7498.
		/// </summary>
		public static int getCode()
		{
			return 7498;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PRechargeGift.readLoop(msdata, this.list);
		}
	}
}
