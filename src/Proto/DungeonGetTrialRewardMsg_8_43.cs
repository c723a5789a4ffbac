/*
 * Decodes a single ushort, code, from the stream; read consumes no other field, and code stays 0
 * until it runs.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonGetTrialRewardMsg_8_43 : BaseProto
	{
		public ushort code;
		
		public DungeonGetTrialRewardMsg_8_43()
		{
		}
		
		/// <summary>
		/// 8*256 + 43 = 2091.
		/// </summary>
		public static int getCode()
		{
			return 2091;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
