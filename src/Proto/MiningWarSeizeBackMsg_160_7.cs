/*
 * Decodes a module 160 reply body into public fields. It reads a status code, a list of PRobot
 * entries, a target id and a replay id, in that fixed order from one stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarSeizeBackMsg_160_7 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PRobot> vsInfo = new List<PCustomDataType.PRobot>();
		public uint targetId;
		public uint replayId;
		
		public MiningWarSeizeBackMsg_160_7()
		{
		}
		
		/// <summary>
		/// 160*256 + 7 = 40967.
		/// </summary>
		public static int getCode()
		{
			return 40967;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PRobot.readLoop(msdata, this.vsInfo);
			this.targetId = proto_util.readUInt(msdata);
			this.replayId = proto_util.readUInt(msdata);
		}
	}
}
