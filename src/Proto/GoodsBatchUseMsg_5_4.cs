/*
 * Decodes goods-module message 1284: a ushort code, a list of PGoodsSimple entries in rewardGoods,
 * then two uint values, goodsId and id.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsBatchUseMsg_5_4 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PGoodsSimple> rewardGoods = new List<PCustomDataType.PGoodsSimple>();
		public uint goodsId;
		public uint id;
		
		public GoodsBatchUseMsg_5_4()
		{
		}
		
		/// <summary>
		/// 5*256 + 4 = 1284.
		/// </summary>
		public static int getCode()
		{
			return 1284;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.rewardGoods);
			// Both uints follow the list, so their position depends on how many reward entries
			// were read first.
			this.goodsId = proto_util.readUInt(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
