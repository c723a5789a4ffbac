/*
 * Reads three fixed fields (a ushort code, a uint mapId and a uint opType) and then passes the
 * stream to PTeamMember.readLoop to fill members.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonEnterConfirmMsg_49_5 : BaseProto
	{
		public ushort code;
		public uint mapId;
		public uint opType;
		public List<PCustomDataType.PTeamMember> members = new List<PCustomDataType.PTeamMember>();
		
		public TeamDungeonEnterConfirmMsg_49_5()
		{
		}
		
		/// <summary>
		/// 49*256 + 5 = 12549.
		/// </summary>
		public static int getCode()
		{
			return 12549;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.mapId = proto_util.readUInt(msdata);
			this.opType = proto_util.readUInt(msdata);
			// The member list comes last, after the fixed fields. read does not clear members
			// first, so a reused instance keeps earlier entries.
			PCustomDataType.PTeamMember.readLoop(msdata, this.members);
		}
	}
}
