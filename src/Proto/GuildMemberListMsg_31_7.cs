/*
 * Decodes message 7943: read lets PGuildMember.readLoop fill list before taking the uints guildId
 * and page, so both scalar fields come after the member entries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildMemberListMsg_31_7 : BaseProto
	{
		public List<PCustomDataType.PGuildMember> list = new List<PCustomDataType.PGuildMember>();
		public uint guildId;
		public uint page;
		
		public GuildMemberListMsg_31_7()
		{
		}
		
		/// <summary>
		/// 31*256 + 7 = 7943.
		/// </summary>
		public static int getCode()
		{
			return 7943;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildMember.readLoop(msdata, this.list);
			this.guildId = proto_util.readUInt(msdata);
			this.page = proto_util.readUInt(msdata);
		}
	}
}
