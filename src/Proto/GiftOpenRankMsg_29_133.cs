/*
 * Decodes message 7557. Its whole body is one list of PRankActivity entries, read by that type's
 * loop reader into list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftOpenRankMsg_29_133 : BaseProto
	{
		public List<PCustomDataType.PRankActivity> list = new List<PCustomDataType.PRankActivity>();
		
		public GiftOpenRankMsg_29_133()
		{
		}
		
		/// <summary>
		/// 29*256 + 133 = 7557.
		/// </summary>
		public static int getCode()
		{
			return 7557;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PRankActivity.readLoop(msdata, this.list);
		}
	}
}
