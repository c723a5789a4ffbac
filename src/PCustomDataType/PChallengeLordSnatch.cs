/*
 * Describes a snatch target: a 64-bit role id, a protection cooldown, job, sex and turnLvl bytes,
 * a level, a role name, a score, a guild id and name, fpTitle and a pet list. read and write keep
 * one field order. The pet list comes last, as a count-prefixed block handled by PKeyValue.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PChallengeLordSnatch : BaseProto
	{
		public ulong roleId;
		public uint protectedCd;
		public byte job;
		public byte sex;
		public byte turnLvl;
		public uint lvl;
		public string roleName = string.Empty;
		public uint score;
		public uint guildId;
		public string guildName = string.Empty;
		public uint fpTitle;
		/// <summary>
		/// The list is created empty with the instance and read fills it by appending, so reading
		/// into an instance that already has pets adds to them.
		/// </summary>
		public List<PKeyValue> pet = new List<PKeyValue>();
		
		public PChallengeLordSnatch()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			roleId = proto_util.readULong(msdata);
			protectedCd = proto_util.readUInt(msdata);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			turnLvl = proto_util.readUByte(msdata);
			lvl = proto_util.readUInt(msdata);
			roleName = proto_util.readString(msdata);
			score = proto_util.readUInt(msdata);
			guildId = proto_util.readUInt(msdata);
			guildName = proto_util.readString(msdata);
			fpTitle = proto_util.readUInt(msdata);
			PKeyValue.readLoop(msdata, pet);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeULong(msdata, roleId);
			proto_util.writeUInt(msdata, protectedCd);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUByte(msdata, turnLvl);
			proto_util.writeUInt(msdata, lvl);
			proto_util.writeString(msdata, roleName);
			proto_util.writeUInt(msdata, score);
			proto_util.writeUInt(msdata, guildId);
			proto_util.writeString(msdata, guildName);
			proto_util.writeUInt(msdata, fpTitle);
			// The pet block is the final field, so a writeLoop over several snatches places each
			// pet list directly before the next record's role id.
			PKeyValue.writeLoop(msdata, pet);
		}
		
		public static void readLoop( MemoryStream msdata, List<PChallengeLordSnatch> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PChallengeLordSnatch _v = new PChallengeLordSnatch();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PChallengeLordSnatch> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PChallengeLordSnatch _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
