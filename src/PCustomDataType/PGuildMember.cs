/*
 * Encodes and decodes one guild member record of fifteen fields, and frames member lists with a
 * short count. read and write keep one fixed order: lvl, five unsigned ints, two strings, then the
 * rest, with vip as a single byte. The stream carries no tags, so both methods must change
 * together.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildMember : BaseProto
	{
		/// <summary>
		/// lvl is signed here but travels through the uint helper: write casts it and read uses
		/// readInt.
		/// </summary>
		public int lvl;
		public uint position;
		public uint fightPointTitle;
		public uint fightPoint;
		public uint liveness;
		public uint lastLogoutTime;
		/// <summary>
		/// Strings default to empty so a member written before any read does not hand null to
		/// writeString.
		/// </summary>
		public string name = string.Empty;
		public string customIcon = string.Empty;
		public uint sex;
		public uint id;
		public byte vip;
		public uint devotion;
		public uint totalDevotion;
		public uint job;
		public uint turnLvl;
		
		public PGuildMember()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			lvl = proto_util.readInt(msdata);
			position = proto_util.readUInt(msdata);
			fightPointTitle = proto_util.readUInt(msdata);
			fightPoint = proto_util.readUInt(msdata);
			liveness = proto_util.readUInt(msdata);
			lastLogoutTime = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			customIcon = proto_util.readString(msdata);
			sex = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
			vip = proto_util.readUByte(msdata);
			devotion = proto_util.readUInt(msdata);
			totalDevotion = proto_util.readUInt(msdata);
			job = proto_util.readUInt(msdata);
			turnLvl = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			// The (uint) cast keeps the bit pattern, so a level of -1 is written as 4294967295.
			proto_util.writeUInt(msdata, (uint)lvl);
			proto_util.writeUInt(msdata, position);
			proto_util.writeUInt(msdata, fightPointTitle);
			proto_util.writeUInt(msdata, fightPoint);
			proto_util.writeUInt(msdata, liveness);
			proto_util.writeUInt(msdata, lastLogoutTime);
			proto_util.writeString(msdata, name);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUInt(msdata, sex);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, vip);
			proto_util.writeUInt(msdata, devotion);
			proto_util.writeUInt(msdata, totalDevotion);
			proto_util.writeUInt(msdata, job);
			proto_util.writeUInt(msdata, turnLvl);
		}
		
		/// <summary>
		/// Appends to p, so pass an empty list if it should hold only this batch.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PGuildMember> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildMember _v = new PGuildMember();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuildMember> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildMember _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
