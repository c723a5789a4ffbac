/*
 * Serialises a position together with two unsigned short values, in the same order for read and
 * write. Lists of these are framed with a short count written before the records.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PBloodEquipPos : BaseProto
	{
		public uint pos;
		public ushort stren;
		public ushort evolve;
		
		public PBloodEquipPos()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			pos = proto_util.readUInt(msdata);
			stren = proto_util.readUShort(msdata);
			evolve = proto_util.readUShort(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, pos);
			proto_util.writeUShort(msdata, stren);
			proto_util.writeUShort(msdata, evolve);
		}
		
		public static void readLoop( MemoryStream msdata, List<PBloodEquipPos> p )
		{
			// The count is signed, so a stream holding zero or a negative value yields no records.
			// Entries are appended after whatever p already holds.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PBloodEquipPos _v = new PBloodEquipPos();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PBloodEquipPos> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBloodEquipPos _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
