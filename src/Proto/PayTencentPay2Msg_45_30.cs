/*
 * Decodes message 45-30 into an unsigned 16-bit code followed by a string; orderId starts empty,
 * so it is never null even before read runs.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayTencentPay2Msg_45_30 : BaseProto
	{
		public ushort code;
		public string orderId = string.Empty;
		
		public PayTencentPay2Msg_45_30()
		{
		}
		
		/// <summary>
		/// 45*256 + 30 = 11550.
		/// </summary>
		public static int getCode()
		{
			return 11550;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.orderId = proto_util.readString(msdata);
		}
	}
}
