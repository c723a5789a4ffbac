/*
 * Moves one unsigned id to and from a MemoryStream, either singly or as a list framed by a leading
 * short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGift : BaseProto
	{
		public uint id;
		
		public PGift()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGift> p )
		{
			// Items are appended to p in stream order, after any entries p already holds.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGift _v = new PGift();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGift> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGift _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
