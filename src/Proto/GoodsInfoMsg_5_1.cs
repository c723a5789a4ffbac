/*
 * Decodes message 1281: a byte repos, then a list of PGoods entries in goodsInfo. Message 1282
 * also opens with a repos byte.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsInfoMsg_5_1 : BaseProto
	{
		public byte repos;
		public List<PCustomDataType.PGoods> goodsInfo = new List<PCustomDataType.PGoods>();
		
		public GoodsInfoMsg_5_1()
		{
		}
		
		/// <summary>
		/// 5*256 + 1 = 1281.
		/// </summary>
		public static int getCode()
		{
			return 1281;
		}

		public void read(MemoryStream msdata)
		{
			this.repos = proto_util.readUByte(msdata);
			PCustomDataType.PGoods.readLoop(msdata, this.goodsInfo);
		}
	}
}
