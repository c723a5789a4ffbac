/*
 * Decodes a message made of a single list of PLottery entries, which PLottery.readLoop fills into
 * the list created with the object.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftLotteryBasicInfoMsg_29_96 : BaseProto
	{
		public List<PCustomDataType.PLottery> list = new List<PCustomDataType.PLottery>();
		
		public GiftLotteryBasicInfoMsg_29_96()
		{
		}
		
		/// <summary>
		/// 29*256 + 96 = 7520.
		/// </summary>
		public static int getCode()
		{
			return 7520;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PLottery.readLoop(msdata, this.list);
		}
	}
}
