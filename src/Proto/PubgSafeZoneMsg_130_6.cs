/*
 * Decodes message 130-6, whose body is one unsigned 32-bit value stored in zoneId.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PubgSafeZoneMsg_130_6 : BaseProto
	{
		public uint zoneId;
		
		public PubgSafeZoneMsg_130_6()
		{
		}
		
		/// <summary>
		/// 130*256 + 6 = 33286.
		/// </summary>
		public static int getCode()
		{
			return 33286;
		}

		public void read(MemoryStream msdata)
		{
			this.zoneId = proto_util.readUInt(msdata);
		}
	}
}
