/*
 * Decodes message 160/16 as seven uints read back to back: state, assistName, count, point,
 * targetName, replayId and targetId. All share one type and reader, so reordering any two reads
 * would swap their values without any read failing.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarAssistStateMsg_160_16 : BaseProto
	{
		public uint state;
		public uint assistName;
		public uint count;
		public uint point;
		public uint targetName;
		public uint replayId;
		public uint targetId;
		
		public MiningWarAssistStateMsg_160_16()
		{
		}
		
		/// <summary>
		/// 160*256 + 16 = 40976.
		/// </summary>
		public static int getCode()
		{
			return 40976;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUInt(msdata);
			this.assistName = proto_util.readUInt(msdata);
			this.count = proto_util.readUInt(msdata);
			this.point = proto_util.readUInt(msdata);
			this.targetName = proto_util.readUInt(msdata);
			this.replayId = proto_util.readUInt(msdata);
			this.targetId = proto_util.readUInt(msdata);
		}
	}
}
