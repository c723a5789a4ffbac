/*
 * Decodes one message (code 2115) by reading four fields in a fixed order: uint maxLayer, signed
 * int maxTimes, a run of uints into todayPassed, then uint openServerTime. The read calls must
 * follow the stream's layout.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonDemonTowerMsg_8_67 : BaseProto
	{
		public uint maxLayer;
		public int maxTimes;
		public List<uint> todayPassed = new List<uint>();
		public uint openServerTime;
		
		public DungeonDemonTowerMsg_8_67()
		{
		}
		
		/// <summary>
		/// 8*256 + 67 = 2115.
		/// </summary>
		public static int getCode()
		{
			return 2115;
		}

		public void read(MemoryStream msdata)
		{
			this.maxLayer = proto_util.readUInt(msdata);
			this.maxTimes = proto_util.readInt(msdata);
			proto_util.readLoopUInt(msdata, this.todayPassed);
			this.openServerTime = proto_util.readUInt(msdata);
		}
	}
}
