/*
 * Decodes campfire state as two unsigned ints, expire then interval. Swapping the two reads would
 * silently exchange their values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CampfireStateMsg_142_1 : BaseProto
	{
		public uint expire;
		public uint interval;
		
		public CampfireStateMsg_142_1()
		{
		}
		
		/// <summary>
		/// 142*256 + 1 = 36353.
		/// </summary>
		public static int getCode()
		{
			return 36353;
		}

		public void read(MemoryStream msdata)
		{
			this.expire = proto_util.readUInt(msdata);
			this.interval = proto_util.readUInt(msdata);
		}
	}
}
