/*
 * Encodes and decodes one guild's live war standing: camp, score, guild name and guild id, in that
 * order. Lists of them are framed with a short count. read and write must keep the string in third
 * place, since the later fields are found only by position.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildWarLiveInfoGuildInfo : BaseProto
	{
		public uint camp;
		public uint score;
		public string guildName = string.Empty;
		public uint guildId;
		
		public PGuildWarLiveInfoGuildInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			camp = proto_util.readUInt(msdata);
			score = proto_util.readUInt(msdata);
			guildName = proto_util.readString(msdata);
			guildId = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, camp);
			proto_util.writeUInt(msdata, score);
			proto_util.writeString(msdata, guildName);
			proto_util.writeUInt(msdata, guildId);
		}
		
		/// <summary>
		/// Appends decoded entries to p; a zero count leaves it as it was.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PGuildWarLiveInfoGuildInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildWarLiveInfoGuildInfo _v = new PGuildWarLiveInfoGuildInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuildWarLiveInfoGuildInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildWarLiveInfoGuildInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
