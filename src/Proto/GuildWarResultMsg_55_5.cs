/*
 * Decodes message 14085: read takes three uints in order, guildScore, isWin and roleScore. isWin
 * is held as a uint, not a bool.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildWarResultMsg_55_5 : BaseProto
	{
		public uint guildScore;
		public uint isWin;
		public uint roleScore;
		
		public GuildWarResultMsg_55_5()
		{
		}
		
		/// <summary>
		/// 55*256 + 5 = 14085.
		/// </summary>
		public static int getCode()
		{
			return 14085;
		}

		public void read(MemoryStream msdata)
		{
			this.guildScore = proto_util.readUInt(msdata);
			this.isWin = proto_util.readUInt(msdata);
			this.roleScore = proto_util.readUInt(msdata);
		}
	}
}
