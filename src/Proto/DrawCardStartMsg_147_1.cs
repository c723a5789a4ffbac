/*
 * Decodes a draw card start reply: a ushort result code, then a looped list of simple goods filled
 * into goodsList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DrawCardStartMsg_147_1 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PGoodsSimple> goodsList = new List<PCustomDataType.PGoodsSimple>();
		
		public DrawCardStartMsg_147_1()
		{
		}
		
		/// <summary>
		/// 147*256 + 1 = 37633.
		/// </summary>
		public static int getCode()
		{
			return 37633;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.goodsList);
		}
	}
}
