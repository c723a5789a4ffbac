/*
 * Decodes message 15/10 into list with a single proto_util.readLoopUInt call that fills it with a
 * sequence of uints; the list begins empty.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MallDiscountGoodsMsg_15_10 : BaseProto
	{
		public List<uint> list = new List<uint>();
		
		public MallDiscountGoodsMsg_15_10()
		{
		}
		
		/// <summary>
		/// 15*256 + 10 = 3850.
		/// </summary>
		public static int getCode()
		{
			return 3850;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.list);
		}
	}
}
