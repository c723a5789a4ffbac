/*
 * Describes how a role looks, as an icon string, job and sex bytes, a fight point and a run of
 * uint appearance slots, and moves that data across a MemoryStream. read and write walk the fields
 * in one fixed order, which is the layout on the stream. The variable-length icon string comes
 * first, so every later field is found by its position after the end of that string. readLoop and
 * writeLoop put a short count in front of a list of these records.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRoleDisplay : BaseProto
	{
		public string customIcon = string.Empty;
		public byte job;
		public byte sex;
		public uint fightPoint;
		public uint weapon;
		public uint fashion;
		public uint wing;
		public uint head;
		public uint hat;
		public uint hair;
		public uint glasses;
		public uint mouth;
		
		public PRoleDisplay()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			customIcon = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			fightPoint = proto_util.readUInt(msdata);
			weapon = proto_util.readUInt(msdata);
			fashion = proto_util.readUInt(msdata);
			wing = proto_util.readUInt(msdata);
			head = proto_util.readUInt(msdata);
			hat = proto_util.readUInt(msdata);
			hair = proto_util.readUInt(msdata);
			glasses = proto_util.readUInt(msdata);
			mouth = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUInt(msdata, fightPoint);
			proto_util.writeUInt(msdata, weapon);
			proto_util.writeUInt(msdata, fashion);
			proto_util.writeUInt(msdata, wing);
			proto_util.writeUInt(msdata, head);
			proto_util.writeUInt(msdata, hat);
			proto_util.writeUInt(msdata, hair);
			proto_util.writeUInt(msdata, glasses);
			proto_util.writeUInt(msdata, mouth);
		}
		
		/// <summary>
		/// The short count read first decides how many records follow; zero or a negative value
		/// leaves p unchanged.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PRoleDisplay> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRoleDisplay _v = new PRoleDisplay();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRoleDisplay> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRoleDisplay _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
