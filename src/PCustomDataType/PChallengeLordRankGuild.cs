/*
 * A rank row with a guild name, a signed rank, a score, an owner name and a member count,
 * serialised in that order. Strings and numbers alternate, so read only lines up when it follows
 * write's sequence exactly. Lists of rows get a short count in front.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PChallengeLordRankGuild : BaseProto
	{
		/// <summary>
		/// Both strings default to empty, so a new row can be written before any read.
		/// </summary>
		public string guildName = string.Empty;
		public int rank;
		public uint score;
		public string guildOwnerName = string.Empty;
		public uint memberNum;
		
		public PChallengeLordRankGuild()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			guildName = proto_util.readString(msdata);
			rank = proto_util.readInt(msdata);
			score = proto_util.readUInt(msdata);
			guildOwnerName = proto_util.readString(msdata);
			memberNum = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, guildName);
			// rank is cast to uint for writing. The bits are kept, so -1 goes out as 4294967295.
			proto_util.writeUInt(msdata, (uint)rank);
			proto_util.writeUInt(msdata, score);
			proto_util.writeString(msdata, guildOwnerName);
			proto_util.writeUInt(msdata, memberNum);
		}
		
		public static void readLoop( MemoryStream msdata, List<PChallengeLordRankGuild> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PChallengeLordRankGuild _v = new PChallengeLordRankGuild();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PChallengeLordRankGuild> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PChallengeLordRankGuild _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
