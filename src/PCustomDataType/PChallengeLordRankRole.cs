/*
 * A role rank row with a name, a signed rank, a score, a guild name, a signed job and an fpTitle
 * value, written and read in the same order. The static helpers put a short count before a list of
 * rows and read that many rows back.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PChallengeLordRankRole : BaseProto
	{
		public string roleName = string.Empty;
		public int rank;
		public uint score;
		public string guildName = string.Empty;
		public int job;
		public uint fpTitle;
		
		public PChallengeLordRankRole()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			roleName = proto_util.readString(msdata);
			rank = proto_util.readInt(msdata);
			score = proto_util.readUInt(msdata);
			guildName = proto_util.readString(msdata);
			job = proto_util.readInt(msdata);
			fpTitle = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, roleName);
			// rank and job are signed but go through writeUInt. The cast keeps the bits, so a job
			// of -1 is sent as 4294967295 and is read back with readInt.
			proto_util.writeUInt(msdata, (uint)rank);
			proto_util.writeUInt(msdata, score);
			proto_util.writeString(msdata, guildName);
			proto_util.writeUInt(msdata, (uint)job);
			proto_util.writeUInt(msdata, fpTitle);
		}
		
		public static void readLoop( MemoryStream msdata, List<PChallengeLordRankRole> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PChallengeLordRankRole _v = new PChallengeLordRankRole();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PChallengeLordRankRole> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PChallengeLordRankRole _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
