/*
 * Decodes a dark boss assist reply whose whole body is one ushort result code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossAssistMsg_157_10 : BaseProto
	{
		public ushort code;
		
		public DarkBossAssistMsg_157_10()
		{
		}
		
		/// <summary>
		/// 157*256 + 10 = 40202.
		/// </summary>
		public static int getCode()
		{
			return 40202;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
