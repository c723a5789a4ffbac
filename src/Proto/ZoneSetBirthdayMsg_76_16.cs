/*
 * Decodes message 76_16, whose body is one unsigned int birthday.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneSetBirthdayMsg_76_16 : BaseProto
	{
		public uint birthday;
		
		public ZoneSetBirthdayMsg_76_16()
		{
		}
		
		/// <summary>
		/// 76*256 + 16 = 19472.
		/// </summary>
		public static int getCode()
		{
			return 19472;
		}

		public void read(MemoryStream msdata)
		{
			this.birthday = proto_util.readUInt(msdata);
		}
	}
}
