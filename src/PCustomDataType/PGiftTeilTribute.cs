/*
 * Reads and writes a single unsigned id, and lists of ids framed by a short count, through
 * proto_util.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGiftTeilTribute : BaseProto
	{
		public uint id;
		
		public PGiftTeilTribute()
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
		
		public static void readLoop( MemoryStream msdata, List<PGiftTeilTribute> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGiftTeilTribute _v = new PGiftTeilTribute();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGiftTeilTribute> p )
		{
			// Each element writes only its id, so a list of n items is the short n followed by n
			// unsigned integers.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGiftTeilTribute _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
