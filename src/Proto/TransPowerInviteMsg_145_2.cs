/*
 * Reads one ushort result code into code; the body holds nothing else that read consumes.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TransPowerInviteMsg_145_2 : BaseProto
	{
		public ushort code;
		
		public TransPowerInviteMsg_145_2()
		{
		}
		
		/// <summary>
		/// 145*256 + 2 = 37122.
		/// </summary>
		public static int getCode()
		{
			return 37122;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
