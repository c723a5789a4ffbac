/*
 * Decodes message 7485. Its body is a single list of PReturnLandingActivityUpdate entries, filled
 * into list by that type's readLoop, alongside the full list that message 7483 carries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftReturnLandingActivityUpdateMsg_29_61 : BaseProto
	{
		public List<PCustomDataType.PReturnLandingActivityUpdate> list = new List<PCustomDataType.PReturnLandingActivityUpdate>();
		
		public GiftReturnLandingActivityUpdateMsg_29_61()
		{
		}
		
		/// <summary>
		/// 29*256 + 61 = 7485.
		/// </summary>
		public static int getCode()
		{
			return 7485;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PReturnLandingActivityUpdate.readLoop(msdata, this.list);
		}
	}
}
