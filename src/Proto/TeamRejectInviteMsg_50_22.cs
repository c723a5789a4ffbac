/*
 * Reads one uint into name, so name is numeric here; read consumes no other bytes.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamRejectInviteMsg_50_22 : BaseProto
	{
		public uint name;
		
		public TeamRejectInviteMsg_50_22()
		{
		}
		
		/// <summary>
		/// 50*256 + 22 = 12822.
		/// </summary>
		public static int getCode()
		{
			return 12822;
		}

		public void read(MemoryStream msdata)
		{
			this.name = proto_util.readUInt(msdata);
		}
	}
}
