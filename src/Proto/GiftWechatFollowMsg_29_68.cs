/*
 * Decodes message 7492. Its body is a single list of entries, filled into list by the element
 * type's own readLoop.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftWechatFollowMsg_29_68 : BaseProto
	{
		public List<PCustomDataType.PGiftWechatFollowList> list = new List<PCustomDataType.PGiftWechatFollowList>();
		
		public GiftWechatFollowMsg_29_68()
		{
		}
		
		/// <summary>
		/// 29*256 + 68 = 7492.
		/// </summary>
		public static int getCode()
		{
			return 7492;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGiftWechatFollowList.readLoop(msdata, this.list);
		}
	}
}
