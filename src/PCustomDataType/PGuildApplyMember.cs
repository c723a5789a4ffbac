/*
 * Serializes an applicant record: id and lvl, a name string, then job, turnLvl and
 * fightPointTitle. The string sits in the middle, so every field after it starts wherever
 * readString leaves the stream, and read and write must keep this exact order.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildApplyMember : BaseProto
	{
		public uint id;
		public uint lvl;
		/// <summary>
		/// Defaults to string.Empty so that writing a newly built record hands writeString a string
		/// rather than null.
		/// </summary>
		public string name = string.Empty;
		public uint job;
		public uint turnLvl;
		public uint fightPointTitle;
		
		public PGuildApplyMember()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			lvl = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUInt(msdata);
			turnLvl = proto_util.readUInt(msdata);
			fightPointTitle = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, lvl);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, job);
			proto_util.writeUInt(msdata, turnLvl);
			proto_util.writeUInt(msdata, fightPointTitle);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGuildApplyMember> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildApplyMember _v = new PGuildApplyMember();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuildApplyMember> p )
		{
			// The list count is written before any element, matching the short that readLoop reads
			// first.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildApplyMember _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
