/*
 * Reads and writes a pet record made of scalar stats, a name string, a 64-bit id and three nested
 * lists, in a field order that read and write must keep identical. ShallowCopy returns a second
 * object whose fields hold the same values and references as this one.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPet : BaseProto
	{
		public uint star;
		public string name = string.Empty;
		public uint level;
		public ulong id;
		public List<PKeyValue64> attr = new List<PKeyValue64>();
		public uint fightPoint;
		public uint awakeLevel;
		public List<PKvt> skills = new List<PKvt>();
		public uint petId;
		public List<PKeyValue64> fightAttr = new List<PKeyValue64>();
		public uint hp;
		public uint fightState;
		public uint exp;
		
		public PPet()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			star = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			level = proto_util.readUInt(msdata);
			// id is the only 64-bit field, read with readULong to match writeULong in write.
			id = proto_util.readULong(msdata);
			PKeyValue64.readLoop(msdata, attr);
			fightPoint = proto_util.readUInt(msdata);
			awakeLevel = proto_util.readUInt(msdata);
			// skills sits between awakeLevel and petId. attr, skills and fightAttr are each
			// appended to without being cleared first.
			PKvt.readLoop(msdata, skills);
			petId = proto_util.readUInt(msdata);
			PKeyValue64.readLoop(msdata, fightAttr);
			hp = proto_util.readUInt(msdata);
			fightState = proto_util.readUInt(msdata);
			exp = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, star);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, level);
			proto_util.writeULong(msdata, id);
			PKeyValue64.writeLoop(msdata, attr);
			proto_util.writeUInt(msdata, fightPoint);
			proto_util.writeUInt(msdata, awakeLevel);
			PKvt.writeLoop(msdata, skills);
			proto_util.writeUInt(msdata, petId);
			PKeyValue64.writeLoop(msdata, fightAttr);
			proto_util.writeUInt(msdata, hp);
			proto_util.writeUInt(msdata, fightState);
			proto_util.writeUInt(msdata, exp);
		}
		
		public static void readLoop( MemoryStream msdata, List<PPet> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPet _v = new PPet();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPet> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPet _v in p)
			{
				_v.write(msdata);
			}
		}
		
		public PPet ShallowCopy()
		{
			// MemberwiseClone copies field references, so the attr, skills and fightAttr lists are
			// shared with the original, and adding to one object's list shows up in the other's.
			return (PPet)this.MemberwiseClone();
		}
	}
}
