namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class InvasionTimeInfoMsg_140_4 : BaseProto
	{
		public uint maxTimes;
		public uint useTimes;
		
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
			this.maxTimes = proto_util.readUInt(msdata);
			this.useTimes = proto_util.readUInt(msdata);
		}
	}
}
