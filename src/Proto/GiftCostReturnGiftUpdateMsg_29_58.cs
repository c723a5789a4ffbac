/*
 * Decodes an update message that carries one list of PCostReturnUpdate entries. read leaves all
 * parsing to PCostReturnUpdate.readLoop, which fills the list created with the object from the
 * stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftCostReturnGiftUpdateMsg_29_58 : BaseProto
	{
		public List<PCustomDataType.PCostReturnUpdate> list = new List<PCustomDataType.PCostReturnUpdate>();
		
		public GiftCostReturnGiftUpdateMsg_29_58()
		{
		}
		
		/// <summary>
		/// 29*256 + 58 = 7482.
		/// </summary>
		public static int getCode()
		{
			return 7482;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PCostReturnUpdate.readLoop(msdata, this.list);
		}
	}
}
