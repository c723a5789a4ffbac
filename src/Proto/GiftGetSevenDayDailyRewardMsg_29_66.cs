/*
 * Decodes a reply made of a 16-bit code followed by a one-byte days value, read in that order. As
 * a single byte, days is capped at 255.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetSevenDayDailyRewardMsg_29_66 : BaseProto
	{
		public ushort code;
		public byte days;
		
		public GiftGetSevenDayDailyRewardMsg_29_66()
		{
		}
		
		/// <summary>
		/// 29*256 + 66 = 7490.
		/// </summary>
		public static int getCode()
		{
			return 7490;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.days = proto_util.readUByte(msdata);
		}
	}
}
