/*
 * Decodes message 1320. Its body is one list of PGoodsLimitShopList entries, which the element
 * type's readLoop fills into list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsLimitShopMsg_5_40 : BaseProto
	{
		public List<PCustomDataType.PGoodsLimitShopList> list = new List<PCustomDataType.PGoodsLimitShopList>();
		
		public GoodsLimitShopMsg_5_40()
		{
		}
		
		/// <summary>
		/// 5*256 + 40 = 1320.
		/// </summary>
		public static int getCode()
		{
			return 1320;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGoodsLimitShopList.readLoop(msdata, this.list);
		}
	}
}
