/*
 * Serializes a record that mixes unsigned values, two strings, a signed occupySeconds and three
 * trailing bytes, in one order shared by read and write. readLoop and writeLoop frame lists of
 * these records with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRankZorkDoor : BaseProto
	{
		public uint isCurOccupy;
		public uint id;
		public string name = string.Empty;
		public int occupySeconds;
		public string customIcon = string.Empty;
		public byte job;
		public byte sex;
		public byte turnLvl;
		
		public PRankZorkDoor()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			isCurOccupy = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			occupySeconds = proto_util.readInt(msdata);
			customIcon = proto_util.readString(msdata);
			// The last three fields are single bytes, read with readUByte to match writeUByte in
			// write.
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			turnLvl = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, isCurOccupy);
			proto_util.writeUInt(msdata, id);
			proto_util.writeString(msdata, name);
			// occupySeconds is signed and goes through writeUInt by an unchecked cast, so -5 is
			// written as 4294967291.
			proto_util.writeUInt(msdata, (uint)occupySeconds);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUByte(msdata, turnLvl);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRankZorkDoor> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRankZorkDoor _v = new PRankZorkDoor();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRankZorkDoor> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRankZorkDoor _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
