/*
 * A pay grade with a byte state, a diam amount and a reward list, serialised in that order. The
 * list goes last, as a PGoodsSimple count-prefixed block.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PDailyPayGrade : BaseProto
	{
		public byte state;
		public uint diam;
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();
		
		public PDailyPayGrade()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			state = proto_util.readUByte(msdata);
			diam = proto_util.readUInt(msdata);
			// The reward list is the last field, so in a writeLoop over grades each reward block
			// is followed directly by the next grade's state byte.
			PGoodsSimple.readLoop(msdata, reward);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, state);
			proto_util.writeUInt(msdata, diam);
			PGoodsSimple.writeLoop(msdata, reward);
		}
		
		public static void readLoop( MemoryStream msdata, List<PDailyPayGrade> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PDailyPayGrade _v = new PDailyPayGrade();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PDailyPayGrade> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PDailyPayGrade _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
