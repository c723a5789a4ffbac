/*
 * Reads a ulong roleId, a uint type and then a string value, in that order. value stays empty
 * until readString replaces it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamMemberUpdateMsg_50_18 : BaseProto
	{
		public ulong roleId;
		public uint type;
		public string value = string.Empty;
		
		public TeamMemberUpdateMsg_50_18()
		{
		}
		
		/// <summary>
		/// 50*256 + 18 = 12818.
		/// </summary>
		public static int getCode()
		{
			return 12818;
		}

		public void read(MemoryStream msdata)
		{
			this.roleId = proto_util.readULong(msdata);
			this.type = proto_util.readUInt(msdata);
			this.value = proto_util.readString(msdata);
		}
	}
}
