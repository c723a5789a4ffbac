/*
 * Decodes message 7989: PGuildMember.readLoop fills list first, and only then does read take the
 * uint page, uint sum and one-byte type. The list entries therefore come before the paging fields
 * in the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildBoxRoleMsg_31_53 : BaseProto
	{
		public List<PCustomDataType.PGuildMember> list = new List<PCustomDataType.PGuildMember>();
		public uint page;
		public uint sum;
		public byte type;
		
		public GuildBoxRoleMsg_31_53()
		{
		}
		
		/// <summary>
		/// 31*256 + 53 = 7989.
		/// </summary>
		public static int getCode()
		{
			return 7989;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildMember.readLoop(msdata, this.list);
			this.page = proto_util.readUInt(msdata);
			this.sum = proto_util.readUInt(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
