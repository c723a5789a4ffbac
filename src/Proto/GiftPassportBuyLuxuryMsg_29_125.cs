/*
 * Decodes message 7549, a body of one ushort code. It has the same shape as message 7548 under its
 * own command number.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftPassportBuyLuxuryMsg_29_125 : BaseProto
	{
		public ushort code;
		
		public GiftPassportBuyLuxuryMsg_29_125()
		{
		}
		
		/// <summary>
		/// 29*256 + 125 = 7549.
		/// </summary>
		public static int getCode()
		{
			return 7549;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
