/*
 * Serializes one entry with a byte index, three unsigned values and a nested PGoodsSimple list, in
 * the order read and write share. It is the element type of the lists in PPayActivityInfo and
 * PPayActivityUpdate, which are written through writeLoop with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPayData : BaseProto
	{
		public byte index;
		public uint state;
		public uint times;
		public uint value;
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();
		
		public PPayData()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			index = proto_util.readUByte(msdata);
			state = proto_util.readUInt(msdata);
			times = proto_util.readUInt(msdata);
			value = proto_util.readUInt(msdata);
			// The reward list is read last, so its count follows the value field directly in the
			// stream.
			PGoodsSimple.readLoop(msdata, reward);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, index);
			proto_util.writeUInt(msdata, state);
			proto_util.writeUInt(msdata, times);
			proto_util.writeUInt(msdata, value);
			PGoodsSimple.writeLoop(msdata, reward);
		}
		
		public static void readLoop( MemoryStream msdata, List<PPayData> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPayData _v = new PPayData();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPayData> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPayData _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
