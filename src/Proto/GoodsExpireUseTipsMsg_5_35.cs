/*
 * Decodes message 1315, whose body is one list of uint values read into goodsId by readLoopUInt.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsExpireUseTipsMsg_5_35 : BaseProto
	{
		public List<uint> goodsId = new List<uint>();
		
		public GoodsExpireUseTipsMsg_5_35()
		{
		}
		
		/// <summary>
		/// 5*256 + 35 = 1315.
		/// </summary>
		public static int getCode()
		{
			return 1315;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.goodsId);
		}
	}
}
