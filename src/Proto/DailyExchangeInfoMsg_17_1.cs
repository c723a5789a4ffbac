/*
 * Decodes the daily exchange listing: a uint type read first, then a looped list of PDailyExchange
 * entries that readLoop fills into list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DailyExchangeInfoMsg_17_1 : BaseProto
	{
		public uint type;
		public List<PCustomDataType.PDailyExchange> list = new List<PCustomDataType.PDailyExchange>();
		
		public DailyExchangeInfoMsg_17_1()
		{
		}
		
		/// <summary>
		/// 17*256 + 1 = 4353.
		/// </summary>
		public static int getCode()
		{
			return 4353;
		}

		public void read(MemoryStream msdata)
		{
			this.type = proto_util.readUInt(msdata);
			PCustomDataType.PDailyExchange.readLoop(msdata, this.list);
		}
	}
}
