/*
 * Encodes and decodes a handbook entry: a ulong fightpoint, a signed lvl, then id, color and type.
 * Lists of entries are framed with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PHandbook : BaseProto
	{
		/// <summary>
		/// fightpoint comes first and uses readULong and writeULong, so changing its width shifts
		/// every later field.
		/// </summary>
		public ulong fightpoint;
		public int lvl;
		public uint id;
		public uint color;
		public uint type;
		
		public PHandbook()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			fightpoint = proto_util.readULong(msdata);
			lvl = proto_util.readInt(msdata);
			id = proto_util.readUInt(msdata);
			color = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeULong(msdata, fightpoint);
			// The (uint) cast keeps lvl's bits, so -2 is written as 4294967294, and read takes it
			// back with readInt.
			proto_util.writeUInt(msdata, (uint)lvl);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, color);
			proto_util.writeUInt(msdata, type);
		}
		
		public static void readLoop( MemoryStream msdata, List<PHandbook> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PHandbook _v = new PHandbook();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PHandbook> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PHandbook _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
