/*
 * Decodes a uint enterCount followed by a ushort record. The two widths differ, so swapping the
 * reads would misalign both values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonLiveInfoMsg_8_56 : BaseProto
	{
		public uint enterCount;
		public ushort record;
		
		public DungeonLiveInfoMsg_8_56()
		{
		}
		
		/// <summary>
		/// 8*256 + 56 = 2104.
		/// </summary>
		public static int getCode()
		{
			return 2104;
		}

		public void read(MemoryStream msdata)
		{
			this.enterCount = proto_util.readUInt(msdata);
			this.record = proto_util.readUShort(msdata);
		}
	}
}
