/*
 * Serializes one cumulative pay tier: a state byte, a day count and a nested list of reward goods.
 * The reward list comes last and is written by PGoodsSimple's own loop methods with their count
 * prefix, so the outer record carries no length of its own.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PTotalPayGrade : BaseProto
	{
		public byte state;
		public uint days;
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();
		
		public PTotalPayGrade()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			state = proto_util.readUByte(msdata);
			days = proto_util.readUInt(msdata);
			// Goods are appended to reward, so reading into a reused instance adds to the goods
			// already there.
			PGoodsSimple.readLoop(msdata, reward);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, state);
			proto_util.writeUInt(msdata, days);
			PGoodsSimple.writeLoop(msdata, reward);
		}
		
		public static void readLoop( MemoryStream msdata, List<PTotalPayGrade> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PTotalPayGrade _v = new PTotalPayGrade();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PTotalPayGrade> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTotalPayGrade _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
