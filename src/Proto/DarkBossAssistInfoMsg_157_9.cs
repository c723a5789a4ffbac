/*
 * Decodes dark boss assist info as three unsigned ints, assistId, cd and state, in that order. Any
 * swap silently exchanges their values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossAssistInfoMsg_157_9 : BaseProto
	{
		public uint assistId;
		public uint cd;
		public uint state;
		
		public DarkBossAssistInfoMsg_157_9()
		{
		}
		
		/// <summary>
		/// 157*256 + 9 = 40201.
		/// </summary>
		public static int getCode()
		{
			return 40201;
		}

		public void read(MemoryStream msdata)
		{
			this.assistId = proto_util.readUInt(msdata);
			this.cd = proto_util.readUInt(msdata);
			this.state = proto_util.readUInt(msdata);
		}
	}
}
