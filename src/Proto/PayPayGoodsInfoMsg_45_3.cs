/*
 * Decodes reply 11523. moneyList is filled first through readLoopUInt, and monthCardDays is read
 * after it as a signed int. The list's length therefore fixes where monthCardDays starts.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayPayGoodsInfoMsg_45_3 : BaseProto
	{
		public List<uint> moneyList = new List<uint>();
		public int monthCardDays;
		
		public PayPayGoodsInfoMsg_45_3()
		{
		}
		
		/// <summary>
		/// 45*256 + 3 = 11523.
		/// </summary>
		public static int getCode()
		{
			return 11523;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.moneyList);
			this.monthCardDays = proto_util.readInt(msdata);
		}
	}
}
