/*
 * Decodes message 7462: a ushort code, then a run of PGoodsSimple entries filled into goodsList by
 * that type's own loop reader.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftLuckyRouletteOpenTenMsg_29_38 : BaseProto
	{
		public ushort code;
		/// <summary>
		/// Created with the object, so read can pass it to readLoop without a null check.
		/// </summary>
		public List<PCustomDataType.PGoodsSimple> goodsList = new List<PCustomDataType.PGoodsSimple>();
		
		public GiftLuckyRouletteOpenTenMsg_29_38()
		{
		}
		
		/// <summary>
		/// 29*256 + 38 = 7462.
		/// </summary>
		public static int getCode()
		{
			return 7462;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.goodsList);
		}
	}
}
