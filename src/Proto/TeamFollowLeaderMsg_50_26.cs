/*
 * Reads one ushort into code; that is the whole body, and the stream is not read further.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamFollowLeaderMsg_50_26 : BaseProto
	{
		public ushort code;
		
		public TeamFollowLeaderMsg_50_26()
		{
		}
		
		/// <summary>
		/// 50*256 + 26 = 12826.
		/// </summary>
		public static int getCode()
		{
			return 12826;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
