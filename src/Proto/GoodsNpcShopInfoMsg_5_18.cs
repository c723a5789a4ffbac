/*
 * Decodes message 1298, a single list of PNpcShopGoods entries, while message 1299 returns a
 * ushort code and a ushort id.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsNpcShopInfoMsg_5_18 : BaseProto
	{
		public List<PCustomDataType.PNpcShopGoods> list = new List<PCustomDataType.PNpcShopGoods>();
		
		public GoodsNpcShopInfoMsg_5_18()
		{
		}
		
		/// <summary>
		/// 5*256 + 18 = 1298.
		/// </summary>
		public static int getCode()
		{
			return 1298;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PNpcShopGoods.readLoop(msdata, this.list);
		}
	}
}
