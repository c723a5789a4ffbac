/*
 * Encodes and decodes a score ranking row of pos, name, rank and score, in that order, and frames
 * lists of rows with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PHeroesScoreRank : BaseProto
	{
		public uint pos;
		/// <summary>
		/// Empty by default, so a fresh row has a non-null name for writeString.
		/// </summary>
		public string name = string.Empty;
		public uint rank;
		public uint score;
		
		public PHeroesScoreRank()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			// pos and rank are separate unsigned fields: read must take pos before the name and
			// rank after it to line up with write.
			pos = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			rank = proto_util.readUInt(msdata);
			score = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, pos);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, rank);
			proto_util.writeUInt(msdata, score);
		}
		
		public static void readLoop( MemoryStream msdata, List<PHeroesScoreRank> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PHeroesScoreRank _v = new PHeroesScoreRank();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PHeroesScoreRank> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PHeroesScoreRank _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
