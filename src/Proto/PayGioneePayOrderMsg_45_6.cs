/*
 * Decodes reply 11526: order then submitTime, both read as uints in that fixed order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayGioneePayOrderMsg_45_6 : BaseProto
	{
		public uint order;
		public uint submitTime;
		
		public PayGioneePayOrderMsg_45_6()
		{
		}
		
		/// <summary>
		/// 45*256 + 6 = 11526.
		/// </summary>
		public static int getCode()
		{
			return 11526;
		}

		public void read(MemoryStream msdata)
		{
			this.order = proto_util.readUInt(msdata);
			this.submitTime = proto_util.readUInt(msdata);
		}
	}
}
