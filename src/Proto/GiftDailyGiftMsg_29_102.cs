/*
 * Decodes a message holding one list of PDailyGiftItem entries. read gives the stream and the
 * list, created at construction, to PDailyGiftItem.readLoop to fill.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftDailyGiftMsg_29_102 : BaseProto
	{
		public List<PCustomDataType.PDailyGiftItem> list = new List<PCustomDataType.PDailyGiftItem>();
		
		public GiftDailyGiftMsg_29_102()
		{
		}
		
		/// <summary>
		/// 29*256 + 102 = 7526.
		/// </summary>
		public static int getCode()
		{
			return 7526;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PDailyGiftItem.readLoop(msdata, this.list);
		}
	}
}
