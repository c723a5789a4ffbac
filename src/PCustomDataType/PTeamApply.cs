/*
 * Carries one team application: a name string, a ushort lvl, three single bytes, then fightPoint
 * and id as uints. read and write walk these in the same order, and since the string comes first,
 * every later field depends on readString consuming exactly what writeString produced.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PTeamApply : BaseProto
	{
		public string name = string.Empty;
		public ushort lvl;
		public byte job;
		public byte sex;
		public byte turnLvl;
		public uint fightPoint;
		public uint id;
		
		public PTeamApply()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			lvl = proto_util.readUShort(msdata);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			turnLvl = proto_util.readUByte(msdata);
			fightPoint = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUByte(msdata, turnLvl);
			proto_util.writeUInt(msdata, fightPoint);
			proto_util.writeUInt(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PTeamApply> p )
		{
			// Each application is parsed into a new PTeamApply and appended, so p keeps any
			// entries it held before the call; a count of zero or below adds nothing.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PTeamApply _v = new PTeamApply();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PTeamApply> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTeamApply _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
