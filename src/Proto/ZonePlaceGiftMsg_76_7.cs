/*
 * Decodes message 76_7, whose body is one unsigned int num.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZonePlaceGiftMsg_76_7 : BaseProto
	{
		public uint num;
		
		public ZonePlaceGiftMsg_76_7()
		{
		}
		
		/// <summary>
		/// 76*256 + 7 = 19463.
		/// </summary>
		public static int getCode()
		{
			return 19463;
		}

		public void read(MemoryStream msdata)
		{
			this.num = proto_util.readUInt(msdata);
		}
	}
}
