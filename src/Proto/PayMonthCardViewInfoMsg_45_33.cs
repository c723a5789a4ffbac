/*
 * Decodes reply 11553 in six steps: price as a signed int, desc as a string, remainDays as a byte
 * and state as a bool. Then come the dailyReward and reward lists through PGoodsSimple.readLoop,
 * daily list first. Each field starts where the previous one ends.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayMonthCardViewInfoMsg_45_33 : BaseProto
	{
		public int price;
		/// <summary>
		/// desc starts as string.Empty, so it is non-null even before read runs.
		/// </summary>
		public string desc = string.Empty;
		public byte remainDays;
		public bool state;
		public List<PCustomDataType.PGoodsSimple> dailyReward = new List<PCustomDataType.PGoodsSimple>();
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		
		public PayMonthCardViewInfoMsg_45_33()
		{
		}
		
		/// <summary>
		/// 45*256 + 33 = 11553.
		/// </summary>
		public static int getCode()
		{
			return 11553;
		}

		public void read(MemoryStream msdata)
		{
			this.price = proto_util.readInt(msdata);
			this.desc = proto_util.readString(msdata);
			this.remainDays = proto_util.readUByte(msdata);
			this.state = proto_util.readBool(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.dailyReward);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
		}
	}
}
