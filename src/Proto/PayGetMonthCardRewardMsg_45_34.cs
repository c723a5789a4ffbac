/*
 * Decodes reply 11554: a ushort code, then remainDays as a single byte. remainDays can therefore
 * only range from 0 to 255.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayGetMonthCardRewardMsg_45_34 : BaseProto
	{
		public ushort code;
		public byte remainDays;
		
		public PayGetMonthCardRewardMsg_45_34()
		{
		}
		
		/// <summary>
		/// 45*256 + 34 = 11554.
		/// </summary>
		public static int getCode()
		{
			return 11554;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.remainDays = proto_util.readUByte(msdata);
		}
	}
}
