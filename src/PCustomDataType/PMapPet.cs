/*
 * Encodes a pet on the map: a 64-bit instance id, its petId, a PKeyValue64 attribute list,
 * progression values, a list of skill ids, a name and two hit-point values. read and write process
 * them in the same order. Each of the two lists is framed by its own count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMapPet : BaseProto
	{
		public ulong id;
		public uint petId;
		public List<PKeyValue64> attr = new List<PKeyValue64>();
		public uint level;
		public uint awakeLevel;
		public uint star;
		/// <summary>
		/// Filled by proto_util.readLoopUInt and sent with writeLoopUInt, a list helper for bare
		/// uint values rather than a type's own readLoop.
		/// </summary>
		public List<uint> skills = new List<uint>();
		public string name = string.Empty;
		public uint hpFull;
		public uint hp;
		
		public PMapPet()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			// id is the only 64-bit field and uses readULong and writeULong; petId after it is
			// 32-bit.
			id = proto_util.readULong(msdata);
			petId = proto_util.readUInt(msdata);
			PKeyValue64.readLoop(msdata, attr);
			level = proto_util.readUInt(msdata);
			awakeLevel = proto_util.readUInt(msdata);
			star = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, skills);
			name = proto_util.readString(msdata);
			hpFull = proto_util.readUInt(msdata);
			hp = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeUInt(msdata, petId);
			PKeyValue64.writeLoop(msdata, attr);
			proto_util.writeUInt(msdata, level);
			proto_util.writeUInt(msdata, awakeLevel);
			proto_util.writeUInt(msdata, star);
			proto_util.writeLoopUInt(msdata, skills);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, hpFull);
			proto_util.writeUInt(msdata, hp);
		}
		
		public static void readLoop( MemoryStream msdata, List<PMapPet> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMapPet _v = new PMapPet();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMapPet> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMapPet _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
