namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonCanInvitePeopleMsg_49_12 : BaseProto
	{
		public List<uint> guildMemberList = new List<uint>();
		public List<uint> relationList = new List<uint>();
		
		public TeamDungeonCanInvitePeopleMsg_49_12()
		{
		}
		
		/// <summary>
		/// 49*256 + 12 = 12556.
		/// </summary>
		public static int getCode()
		{
			return 12556;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.guildMemberList);
			proto_util.readLoopUInt(msdata, this.relationList);
		}
	}
}
