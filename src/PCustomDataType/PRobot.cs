/*
 * Maps a robot record onto a byte stream through proto_util and back. read consumes fields in the
 * same order write emits them, so reordering or inserting a field in one method without the other
 * shifts every later value. The attr block is handled by PBaseAttr's own read and write, between
 * name and teamId. readLoop and writeLoop frame a list as a short count followed by the records
 * back to back.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRobot : BaseProto
	{
		public uint fightpoint;
		public string customIcon = string.Empty;
		public byte job;
		public byte sex;
		public byte turnLvl;
		public string name = string.Empty;
		public PBaseAttr attr = new PBaseAttr();
		public uint teamId;
		
		public PRobot()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			fightpoint = proto_util.readUInt(msdata);
			customIcon = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			turnLvl = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			attr.read(msdata);
			teamId = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, fightpoint);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUByte(msdata, turnLvl);
			proto_util.writeString(msdata, name);
			attr.write(msdata);
			proto_util.writeUInt(msdata, teamId);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRobot> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRobot _v = new PRobot();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRobot> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRobot _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
