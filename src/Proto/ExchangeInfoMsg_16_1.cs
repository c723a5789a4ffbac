/*
 * Decodes a run of PExchange entries into list via PExchange.readLoop. The list is created with
 * the object, so it is empty, not null, before read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ExchangeInfoMsg_16_1 : BaseProto
	{
		public List<PCustomDataType.PExchange> list = new List<PCustomDataType.PExchange>();
		
		public ExchangeInfoMsg_16_1()
		{
		}
		
		/// <summary>
		/// 16*256 + 1 = 4097.
		/// </summary>
		public static int getCode()
		{
			return 4097;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PExchange.readLoop(msdata, this.list);
		}
	}
}
