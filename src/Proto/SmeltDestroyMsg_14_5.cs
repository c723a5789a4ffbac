/*
 * Decodes a ushort code followed by a block of PGoodsSimple entries, which PGoodsSimple.readLoop
 * reads into goods.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltDestroyMsg_14_5 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PGoodsSimple> goods = new List<PCustomDataType.PGoodsSimple>();
		
		public SmeltDestroyMsg_14_5()
		{
		}
		
		/// <summary>
		/// 14*256 + 5 = 3589.
		/// </summary>
		public static int getCode()
		{
			return 3589;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// Has to come after code, because the goods entries follow the ushort in the stream.
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.goods);
		}
	}
}
