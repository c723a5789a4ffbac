/*
 * Decodes message 7947: read takes a ushort code, then a uint guildId, matching the order of the
 * two fields in the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildApplyMsg_31_11 : BaseProto
	{
		public ushort code;
		public uint guildId;
		
		public GuildApplyMsg_31_11()
		{
		}
		
		/// <summary>
		/// 31*256 + 11 = 7947.
		/// </summary>
		public static int getCode()
		{
			return 7947;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.guildId = proto_util.readUInt(msdata);
		}
	}
}
