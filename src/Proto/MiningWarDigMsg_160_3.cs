/*
 * Decodes message 160/3 as a ushort code followed by uints digRemainTimes and finishTime;
 * digRemainTimes has the same uint type as in 160/1.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarDigMsg_160_3 : BaseProto
	{
		public ushort code;
		public uint digRemainTimes;
		public uint finishTime;
		
		public MiningWarDigMsg_160_3()
		{
		}
		
		/// <summary>
		/// 160*256 + 3 = 40963.
		/// </summary>
		public static int getCode()
		{
			return 40963;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.digRemainTimes = proto_util.readUInt(msdata);
			this.finishTime = proto_util.readUInt(msdata);
		}
	}
}
