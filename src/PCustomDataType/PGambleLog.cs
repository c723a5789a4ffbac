/*
 * Holds a list of PGoodsSimple items followed by an unsigned name value. The list is written first
 * with its own short count, so name follows its last item.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGambleLog : BaseProto
	{
		public List<PGoodsSimple> list = new List<PGoodsSimple>();
		public uint name;
		
		public PGambleLog()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			PGoodsSimple.readLoop(msdata, list);
			name = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			PGoodsSimple.writeLoop(msdata, list);
			proto_util.writeUInt(msdata, name);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGambleLog> p )
		{
			// Zero or negative counts add nothing; otherwise each new entry reads its own nested
			// goods list.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGambleLog _v = new PGambleLog();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGambleLog> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGambleLog _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
