/*
 * Reads a uint teamId, then the PTeamMember list through readLoop, then a uint mapId.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonTeamInfoMsg_49_5 : BaseProto
	{
		public uint teamId;
		public List<PCustomDataType.PTeamMember> list = new List<PCustomDataType.PTeamMember>();
		public uint mapId;
		
		public TeamDungeonTeamInfoMsg_49_5()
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
			this.teamId = proto_util.readUInt(msdata);
			PCustomDataType.PTeamMember.readLoop(msdata, this.list);
			// mapId comes after the list, so it decodes correctly only if readLoop has consumed
			// exactly the list's own bytes.
			this.mapId = proto_util.readUInt(msdata);
		}
	}
}
