/*
 * Moves a member grade entry (a byte grade, a name, damage and id) through a MemoryStream; lists
 * are written as a 16-bit count followed by each entry's own bytes.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMemberGrade : BaseProto
	{
		/// <summary>
		/// grade is sent as a single unsigned byte, so only values 0 to 255 fit.
		/// </summary>
		public byte grade;
		public string name = string.Empty;
		public uint damage;
		public uint id;
		
		public PMemberGrade()
		{
		}
		
		/// <summary>
		/// read leaves the stream just past this entry, which lets readLoop call it back to back
		/// for the next one.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			grade = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			damage = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, grade);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, damage);
			proto_util.writeUInt(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PMemberGrade> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMemberGrade _v = new PMemberGrade();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		/// <summary>
		/// Each element is written in list order, and a null element would throw when its write is
		/// called.
		/// </summary>
		public static void writeLoop( MemoryStream msdata, List<PMemberGrade> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMemberGrade _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
