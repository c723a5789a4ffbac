/*
 * Decodes message 24067 as two signed ints, totalTimes and then useTimes. Because both are int,
 * negative values are kept as they arrive.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BallFireworksInfoMsg_94_3 : BaseProto
	{
		public int totalTimes;
		public int useTimes;
		
		public BallFireworksInfoMsg_94_3()
		{
		}
		
		/// <summary>
		/// 94*256 + 3 = 24067.
		/// </summary>
		public static int getCode()
		{
			return 24067;
		}

		public void read(MemoryStream msdata)
		{
			this.totalTimes = proto_util.readInt(msdata);
			this.useTimes = proto_util.readInt(msdata);
		}
	}
}
