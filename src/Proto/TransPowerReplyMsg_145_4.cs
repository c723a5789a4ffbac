/*
 * Reads a single ushort into code; no other field is declared or taken from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TransPowerReplyMsg_145_4 : BaseProto
	{
		public ushort code;
		
		public TransPowerReplyMsg_145_4()
		{
		}
		
		/// <summary>
		/// 145*256 + 4 = 37124.
		/// </summary>
		public static int getCode()
		{
			return 37124;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
