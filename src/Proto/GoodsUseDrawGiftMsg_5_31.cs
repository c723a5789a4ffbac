/*
 * Decodes message 1311: read takes the ushort code, then hands the same stream to
 * PGoodsSimple.readLoop to fill list, so the goods entries must follow the code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsUseDrawGiftMsg_5_31 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PGoodsSimple> list = new List<PCustomDataType.PGoodsSimple>();
		
		public GoodsUseDrawGiftMsg_5_31()
		{
		}
		
		/// <summary>
		/// 5*256 + 31 = 1311.
		/// </summary>
		public static int getCode()
		{
			return 1311;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.list);
		}
	}
}
