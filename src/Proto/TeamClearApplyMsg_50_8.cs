/*
 * Reads a single ushort result code from the stream; read consumes nothing else from the message
 * body.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamClearApplyMsg_50_8 : BaseProto
	{
		public ushort code;
		
		public TeamClearApplyMsg_50_8()
		{
		}
		
		/// <summary>
		/// 50*256 + 8 = 12808.
		/// </summary>
		public static int getCode()
		{
			return 12808;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
