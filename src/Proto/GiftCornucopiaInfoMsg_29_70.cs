/*
 * Decodes a message made of one list. read passes the stream and the list, built with the object,
 * to PGiftCornucopiaInfo.readLoop, which fills it with the entries that follow.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftCornucopiaInfoMsg_29_70 : BaseProto
	{
		public List<PCustomDataType.PGiftCornucopiaInfo> list = new List<PCustomDataType.PGiftCornucopiaInfo>();
		
		public GiftCornucopiaInfoMsg_29_70()
		{
		}
		
		/// <summary>
		/// 29*256 + 70 = 7494.
		/// </summary>
		public static int getCode()
		{
			return 7494;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGiftCornucopiaInfo.readLoop(msdata, this.list);
		}
	}
}
