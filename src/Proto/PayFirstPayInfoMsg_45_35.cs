/*
 * Decodes reply 11555: hasPay through readBool, then notifyExpire as a signed int, in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayFirstPayInfoMsg_45_35 : BaseProto
	{
		public bool hasPay;
		public int notifyExpire;
		
		public PayFirstPayInfoMsg_45_35()
		{
		}
		
		/// <summary>
		/// 45*256 + 35 = 11555.
		/// </summary>
		public static int getCode()
		{
			return 11555;
		}

		public void read(MemoryStream msdata)
		{
			this.hasPay = proto_util.readBool(msdata);
			this.notifyExpire = proto_util.readInt(msdata);
		}
	}
}
