/*
 * Decodes defend guild usage as two unsigned bytes, totalTimes then useTimes. Swapping the reads
 * exchanges their values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonDefendGuildInfoMsg_8_33 : BaseProto
	{
		public byte totalTimes;
		public byte useTimes;
		
		public DungeonDefendGuildInfoMsg_8_33()
		{
		}
		
		/// <summary>
		/// 8*256 + 33 = 2081.
		/// </summary>
		public static int getCode()
		{
			return 2081;
		}

		public void read(MemoryStream msdata)
		{
			this.totalTimes = proto_util.readUByte(msdata);
			this.useTimes = proto_util.readUByte(msdata);
		}
	}
}
