/*
 * Decodes message 7937 with the same layout as message 7947: a ushort code, then a uint guildId,
 * read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildCreateMsg_31_1 : BaseProto
	{
		public ushort code;
		public uint guildId;
		
		public GuildCreateMsg_31_1()
		{
		}
		
		/// <summary>
		/// 31*256 + 1 = 7937.
		/// </summary>
		public static int getCode()
		{
			return 7937;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.guildId = proto_util.readUInt(msdata);
		}
	}
}
