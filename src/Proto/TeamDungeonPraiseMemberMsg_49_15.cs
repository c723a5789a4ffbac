/*
 * Reads a ushort code and then a uint roleId, in that order, which is the layout the stream must
 * follow.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonPraiseMemberMsg_49_15 : BaseProto
	{
		public ushort code;
		public uint roleId;
		
		public TeamDungeonPraiseMemberMsg_49_15()
		{
		}
		
		/// <summary>
		/// 49*256 + 15 = 12559.
		/// </summary>
		public static int getCode()
		{
			return 12559;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readUInt(msdata);
		}
	}
}
