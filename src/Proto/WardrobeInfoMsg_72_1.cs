/*
 * Reads one unsigned byte into suitSelected, then two lists in turn: PWardrobe items into
 * wardrobeInfo and PWardrobeSuit items into suitList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WardrobeInfoMsg_72_1 : BaseProto
	{
		public byte suitSelected;
		public List<PCustomDataType.PWardrobe> wardrobeInfo = new List<PCustomDataType.PWardrobe>();
		public List<PCustomDataType.PWardrobeSuit> suitList = new List<PCustomDataType.PWardrobeSuit>();
		
		public WardrobeInfoMsg_72_1()
		{
		}
		
		/// <summary>
		/// 72*256 + 1 = 18433.
		/// </summary>
		public static int getCode()
		{
			return 18433;
		}

		public void read(MemoryStream msdata)
		{
			this.suitSelected = proto_util.readUByte(msdata);
			PCustomDataType.PWardrobe.readLoop(msdata, this.wardrobeInfo);
			// suitList is read from where the wardrobe loop stopped, so the three reads must keep
			// this order.
			PCustomDataType.PWardrobeSuit.readLoop(msdata, this.suitList);
		}
	}
}
