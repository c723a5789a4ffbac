/*
 * Holds the data for a player monument, covering appearance, identity, rank and relationship
 * fields, and serializes them in one long fixed order. Most fields are unsigned, but level and
 * guard are signed ints that write sends through the unsigned 32-bit writer. Three strings are
 * interleaved with the numbers, so the offsets of the fields after name vary with string length.
 * List helpers frame several monuments with a 16-bit count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMonument : BaseProto
	{
		public byte job;
		public byte sex;
		public uint weapon;
		public byte weaponStar;
		public uint fashion;
		public byte fashionStar;
		public uint wing;
		public byte wingAwakeLevel;
		public uint id;
		public string name = string.Empty;
		/// <summary>
		/// Signed on this side, though write emits it through writeUInt.
		/// </summary>
		public int level;
		public byte vip;
		public uint fightPoint;
		public int guard;
		public uint loveState;
		public uint loveId;
		public string loveName = string.Empty;
		public string guildName = string.Empty;
		public byte guildPosition;
		public byte stageLevel;
		public uint medal;
		public ushort suitRefine;
		
		public PMonument()
		{
		}
		
		/// <summary>
		/// Each line pairs with the write line at the same position; inserting a field in one
		/// method alone shifts everything after it.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			weapon = proto_util.readUInt(msdata);
			weaponStar = proto_util.readUByte(msdata);
			fashion = proto_util.readUInt(msdata);
			fashionStar = proto_util.readUByte(msdata);
			wing = proto_util.readUInt(msdata);
			wingAwakeLevel = proto_util.readUByte(msdata);
			id = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			level = proto_util.readInt(msdata);
			vip = proto_util.readUByte(msdata);
			fightPoint = proto_util.readUInt(msdata);
			guard = proto_util.readInt(msdata);
			loveState = proto_util.readUInt(msdata);
			loveId = proto_util.readUInt(msdata);
			loveName = proto_util.readString(msdata);
			guildName = proto_util.readString(msdata);
			guildPosition = proto_util.readUByte(msdata);
			stageLevel = proto_util.readUByte(msdata);
			medal = proto_util.readUInt(msdata);
			suitRefine = proto_util.readUShort(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUInt(msdata, weapon);
			proto_util.writeUByte(msdata, weaponStar);
			proto_util.writeUInt(msdata, fashion);
			proto_util.writeUByte(msdata, fashionStar);
			proto_util.writeUInt(msdata, wing);
			proto_util.writeUByte(msdata, wingAwakeLevel);
			proto_util.writeUInt(msdata, id);
			proto_util.writeString(msdata, name);
			// The (uint) cast keeps all 32 bits, so a level of -1 goes out as 4294967295, and a
			// signed read of those bits gives -1 again.
			proto_util.writeUInt(msdata, (uint)level);
			proto_util.writeUByte(msdata, vip);
			proto_util.writeUInt(msdata, fightPoint);
			// guard gets the same bit-preserving cast as level; for example, -5 is sent as
			// 4294967291.
			proto_util.writeUInt(msdata, (uint)guard);
			proto_util.writeUInt(msdata, loveState);
			proto_util.writeUInt(msdata, loveId);
			proto_util.writeString(msdata, loveName);
			proto_util.writeString(msdata, guildName);
			proto_util.writeUByte(msdata, guildPosition);
			proto_util.writeUByte(msdata, stageLevel);
			proto_util.writeUInt(msdata, medal);
			proto_util.writeUShort(msdata, suitRefine);
		}
		
		public static void readLoop( MemoryStream msdata, List<PMonument> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMonument _v = new PMonument();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMonument> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMonument _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
