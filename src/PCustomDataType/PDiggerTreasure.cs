/*
 * Serializes a byte type plus two unsigned integers, id and num, to a MemoryStream and back, and
 * handles lists of them with a leading short element count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PDiggerTreasure : BaseProto
	{
		public byte type;
		public uint id;
		public uint num;
		
		public PDiggerTreasure()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			type = proto_util.readUByte(msdata);
			id = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, num);
		}
		
		public static void readLoop( MemoryStream msdata, List<PDiggerTreasure> p )
		{
			// A zero or negative count skips the loop and leaves p unchanged; entries that are
			// read are appended after anything already in p.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PDiggerTreasure _v = new PDiggerTreasure();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PDiggerTreasure> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PDiggerTreasure _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
