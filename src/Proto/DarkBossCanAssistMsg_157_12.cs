/*
 * Decodes whether a dark boss assist is possible: state, count and bossId, a looped reward list,
 * then assistName and assistId.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossCanAssistMsg_157_12 : BaseProto
	{
		public uint state;
		public uint count;
		public uint bossId;
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();
		public uint assistName;
		public uint assistId;
		
		public DarkBossCanAssistMsg_157_12()
		{
		}
		
		/// <summary>
		/// 157*256 + 12 = 40204.
		/// </summary>
		public static int getCode()
		{
			return 40204;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUInt(msdata);
			this.count = proto_util.readUInt(msdata);
			this.bossId = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.reward);
			// assistName is read with readUInt like assistId. Both are read only after every
			// reward entry has been taken from the stream.
			this.assistName = proto_util.readUInt(msdata);
			this.assistId = proto_util.readUInt(msdata);
		}
	}
}
