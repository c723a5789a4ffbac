namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BallFireworksInfoMsg_94_3 : BaseProto
	{
		public uint totalTimes;
		public uint useTimes;
		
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
			this.totalTimes = proto_util.readUInt(msdata);
			this.useTimes = proto_util.readUInt(msdata);
		}
	}
}
