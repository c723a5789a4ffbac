/*
 * Decodes a dark boss for-assist reply: a ushort result code, then an unsigned int cd, in that
 * order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossForAssistMsg_157_8 : BaseProto
	{
		public ushort code;
		public uint cd;
		
		public DarkBossForAssistMsg_157_8()
		{
		}
		
		/// <summary>
		/// 157*256 + 8 = 40200.
		/// </summary>
		public static int getCode()
		{
			return 40200;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.cd = proto_util.readUInt(msdata);
		}
	}
}
