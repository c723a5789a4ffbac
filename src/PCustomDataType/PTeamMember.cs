/*
 * Serializes one team member record: an id, a name, level, status, position, instance and map
 * values, job and sex bytes, appearance item ids, a fight point value, and guild and icon strings.
 * read and write walk the fields in one fixed order, which is the only thing marking where each
 * field ends on the wire, so both must change together. readLoop and writeLoop frame a list with a
 * short count before the records.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PTeamMember : BaseProto
	{
		public ulong id;
		public string name = string.Empty;
		public uint lvl;
		public uint confirmStatus;
		public uint pos;
		public uint instance;
		public uint mapId;
		public uint sn;
		public byte job;
		public byte sex;
		public uint fashion;
		public uint head;
		public uint hair;
		public uint hat;
		public uint glasses;
		public uint wing;
		public uint weapon;
		public ulong fightPoint;
		public string guildName = string.Empty;
		public string customIcon = string.Empty;
		public byte turnLvl;
		
		public PTeamMember()
		{
		}
		
		/// <summary>
		/// Each read advances the stream position, so this order must mirror write exactly;
		/// inserting a field here alone would shift every later value.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			id = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			lvl = proto_util.readUInt(msdata);
			confirmStatus = proto_util.readUInt(msdata);
			pos = proto_util.readUInt(msdata);
			instance = proto_util.readUInt(msdata);
			mapId = proto_util.readUInt(msdata);
			sn = proto_util.readUInt(msdata);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			fashion = proto_util.readUInt(msdata);
			head = proto_util.readUInt(msdata);
			hair = proto_util.readUInt(msdata);
			hat = proto_util.readUInt(msdata);
			glasses = proto_util.readUInt(msdata);
			wing = proto_util.readUInt(msdata);
			weapon = proto_util.readUInt(msdata);
			fightPoint = proto_util.readULong(msdata);
			guildName = proto_util.readString(msdata);
			customIcon = proto_util.readString(msdata);
			turnLvl = proto_util.readUByte(msdata);
		}
		
		/// <summary>
		/// The string fields default to empty rather than null, so a freshly constructed member can
		/// be written without setting them.
		/// </summary>
		public void write( MemoryStream msdata )
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, lvl);
			proto_util.writeUInt(msdata, confirmStatus);
			proto_util.writeUInt(msdata, pos);
			proto_util.writeUInt(msdata, instance);
			proto_util.writeUInt(msdata, mapId);
			proto_util.writeUInt(msdata, sn);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUInt(msdata, fashion);
			proto_util.writeUInt(msdata, head);
			proto_util.writeUInt(msdata, hair);
			proto_util.writeUInt(msdata, hat);
			proto_util.writeUInt(msdata, glasses);
			proto_util.writeUInt(msdata, wing);
			proto_util.writeUInt(msdata, weapon);
			proto_util.writeULong(msdata, fightPoint);
			proto_util.writeString(msdata, guildName);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUByte(msdata, turnLvl);
		}
		
		public static void readLoop( MemoryStream msdata, List<PTeamMember> p )
		{
			// Entries are appended after whatever p already holds, so a caller wanting only the
			// decoded records passes an empty list.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PTeamMember _v = new PTeamMember();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PTeamMember> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTeamMember _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
