/*
 * Decodes message 35844: read takes maxTimes and then useTimes, both as signed ints through
 * readInt.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class InvasionTimeInfoMsg_140_4 : BaseProto
	{
		public int maxTimes;
		public int useTimes;
		
		public InvasionTimeInfoMsg_140_4()
		{
		}
		
		/// <summary>
		/// 140*256 + 4 = 35844.
		/// </summary>
		public static int getCode()
		{
			return 35844;
		}

		public void read(MemoryStream msdata)
		{
			this.maxTimes = proto_util.readInt(msdata);
			this.useTimes = proto_util.readInt(msdata);
		}
	}
}
