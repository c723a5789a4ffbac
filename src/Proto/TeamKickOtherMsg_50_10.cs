/*
 * Reads a ushort code and then a uint roleId; the code must be read first so roleId starts at the
 * right offset.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamKickOtherMsg_50_10 : BaseProto
	{
		public ushort code;
		public uint roleId;
		
		public TeamKickOtherMsg_50_10()
		{
		}
		
		/// <summary>
		/// 50*256 + 10 = 12810.
		/// </summary>
		public static int getCode()
		{
			return 12810;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readUInt(msdata);
		}
	}
}
