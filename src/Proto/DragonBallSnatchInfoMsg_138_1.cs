/*
 * Decodes dragon ball snatch counts as two unsigned ints, remainTimes then totalTimes. Swapping
 * the reads would exchange the two values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DragonBallSnatchInfoMsg_138_1 : BaseProto
	{
		public uint remainTimes;
		public uint totalTimes;
		
		public DragonBallSnatchInfoMsg_138_1()
		{
		}
		
		/// <summary>
		/// 138*256 + 1 = 35329.
		/// </summary>
		public static int getCode()
		{
			return 35329;
		}

		public void read(MemoryStream msdata)
		{
			this.remainTimes = proto_util.readUInt(msdata);
			this.totalTimes = proto_util.readUInt(msdata);
		}
	}
}
