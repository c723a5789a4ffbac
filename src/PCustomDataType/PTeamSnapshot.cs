/*
 * Serializes a team summary: a name, level, map id, current and total member counts, icon string,
 * job, sex and turn level bytes, and an id. read and write follow the same field order, and
 * readLoop and writeLoop wrap a list behind a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PTeamSnapshot : BaseProto
	{
		public string name = string.Empty;
		public int lvl;
		public uint mapId;
		public int memberNum;
		public int memberSum;
		public string customIcon = string.Empty;
		public byte job;
		public byte sex;
		public byte turnLvl;
		public uint id;
		
		public PTeamSnapshot()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			lvl = proto_util.readInt(msdata);
			mapId = proto_util.readUInt(msdata);
			memberNum = proto_util.readInt(msdata);
			memberSum = proto_util.readInt(msdata);
			customIcon = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			turnLvl = proto_util.readUByte(msdata);
			id = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			// The signed fields go through the unsigned writer; the unchecked cast keeps the bit
			// pattern, so a level of -1 is handed over as 4294967295, and the same holds for
			// memberNum and memberSum below.
			proto_util.writeUInt(msdata, (uint)lvl);
			proto_util.writeUInt(msdata, mapId);
			proto_util.writeUInt(msdata, (uint)memberNum);
			proto_util.writeUInt(msdata, (uint)memberSum);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUByte(msdata, turnLvl);
			proto_util.writeUInt(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PTeamSnapshot> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PTeamSnapshot _v = new PTeamSnapshot();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PTeamSnapshot> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTeamSnapshot _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
