/*
 * Reads a single ushort result code into code; no other field is declared or consumed from the
 * stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamExitFollowMsg_50_27 : BaseProto
	{
		public ushort code;
		
		public TeamExitFollowMsg_50_27()
		{
		}
		
		/// <summary>
		/// 50*256 + 27 = 12827.
		/// </summary>
		public static int getCode()
		{
			return 12827;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
