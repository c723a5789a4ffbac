/*
 * Reads two length-prefixed lists of ulong ids in sequence. Each list starts with a ushort count
 * followed by that many ulongs: first guildMemberList, then relationList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonCanInvitePeopleMsg_49_12 : BaseProto
	{
		public List<ulong> guildMemberList = new List<ulong>();
		public List<ulong> relationList = new List<ulong>();
		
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
			// Because the count is a ushort, a list holds at most 65535 ids from one message. A
			// count of 0 leaves the list untouched.
			ushort guildMemberListCount = proto_util.readUShort(msdata);
			for (int i = 0; i < guildMemberListCount; i++)
			{
				// Add appends to the list created at construction, so calling read twice on one
				// instance accumulates ids.
				this.guildMemberList.Add(proto_util.readULong(msdata));
			}
			ushort relationListCount = proto_util.readUShort(msdata);
			for (int i = 0; i < relationListCount; i++)
			{
				this.relationList.Add(proto_util.readULong(msdata));
			}
		}
	}
}
