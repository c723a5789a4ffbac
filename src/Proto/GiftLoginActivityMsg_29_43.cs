/*
 * Decodes a message whose whole body is one list of PLoginActivity entries, which
 * PLoginActivity.readLoop fills into info from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftLoginActivityMsg_29_43 : BaseProto
	{
		public List<PCustomDataType.PLoginActivity> info = new List<PCustomDataType.PLoginActivity>();
		
		public GiftLoginActivityMsg_29_43()
		{
		}
		
		/// <summary>
		/// 29*256 + 43 = 7467.
		/// </summary>
		public static int getCode()
		{
			return 7467;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PLoginActivity.readLoop(msdata, this.info);
		}
	}
}
