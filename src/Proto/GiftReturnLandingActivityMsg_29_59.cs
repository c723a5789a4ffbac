/*
 * Decodes message 7483. Its body is only a list of PReturnLandingActivity entries, filled into
 * list by that type's loop reader.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftReturnLandingActivityMsg_29_59 : BaseProto
	{
		public List<PCustomDataType.PReturnLandingActivity> list = new List<PCustomDataType.PReturnLandingActivity>();
		
		public GiftReturnLandingActivityMsg_29_59()
		{
		}
		
		/// <summary>
		/// 29*256 + 59 = 7483.
		/// </summary>
		public static int getCode()
		{
			return 7483;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PReturnLandingActivity.readLoop(msdata, this.list);
		}
	}
}
