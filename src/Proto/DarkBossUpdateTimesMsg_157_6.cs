/*
 * Decodes a dark boss times update whose whole body is one unsigned byte, remainTimes.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossUpdateTimesMsg_157_6 : BaseProto
	{
		public byte remainTimes;
		
		public DarkBossUpdateTimesMsg_157_6()
		{
		}
		
		/// <summary>
		/// 157*256 + 6 = 40198.
		/// </summary>
		public static int getCode()
		{
			return 40198;
		}

		public void read(MemoryStream msdata)
		{
			this.remainTimes = proto_util.readUByte(msdata);
		}
	}
}
