/*
 * Decodes message 1283: read takes a ushort code, a uint id and a uint goodsId, then
 * PGoodsSimple.readLoop fills rewardGoods from the bytes after them.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsUseMsg_5_3 : BaseProto
	{
		public ushort code;
		public uint id;
		public uint goodsId;
		/// <summary>
		/// Created with the object, so readLoop always receives a non-null list.
		/// </summary>
		public List<PCustomDataType.PGoodsSimple> rewardGoods = new List<PCustomDataType.PGoodsSimple>();
		
		public GoodsUseMsg_5_3()
		{
		}
		
		/// <summary>
		/// 5*256 + 3 = 1283.
		/// </summary>
		public static int getCode()
		{
			return 1283;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.goodsId = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.rewardGoods);
		}
	}
}
