/*
 * Decodes message 7992 by reading three uints in order: npc, maxNum and num. Moving any call
 * changes which value lands in which field.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildRobberMapInfoMsg_31_56 : BaseProto
	{
		public uint npc;
		public uint maxNum;
		public uint num;
		
		public GuildRobberMapInfoMsg_31_56()
		{
		}
		
		/// <summary>
		/// 31*256 + 56 = 7992.
		/// </summary>
		public static int getCode()
		{
			return 7992;
		}

		public void read(MemoryStream msdata)
		{
			this.npc = proto_util.readUInt(msdata);
			this.maxNum = proto_util.readUInt(msdata);
			this.num = proto_util.readUInt(msdata);
		}
	}
}
