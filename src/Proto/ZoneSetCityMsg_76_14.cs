/*
 * Decodes message 76_14, whose body is one unsigned int city.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneSetCityMsg_76_14 : BaseProto
	{
		public uint city;
		
		public ZoneSetCityMsg_76_14()
		{
		}
		
		/// <summary>
		/// 76*256 + 14 = 19470.
		/// </summary>
		public static int getCode()
		{
			return 19470;
		}

		public void read(MemoryStream msdata)
		{
			this.city = proto_util.readUInt(msdata);
		}
	}
}
