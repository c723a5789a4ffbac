/*
 * Decodes a message made of one list of PKvt entries. read leaves all parsing to PKvt.readLoop,
 * which fills the list created with the object.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftInitalChargeMsg_29_76 : BaseProto
	{
		public List<PCustomDataType.PKvt> list = new List<PCustomDataType.PKvt>();
		
		public GiftInitalChargeMsg_29_76()
		{
		}
		
		/// <summary>
		/// 29*256 + 76 = 7500.
		/// </summary>
		public static int getCode()
		{
			return 7500;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKvt.readLoop(msdata, this.list);
		}
	}
}
