/*
 * Two unsigned fields, n and sum, are serialised in that order. The list helpers put a short count
 * ahead of the records.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PBottle : BaseProto
	{
		public uint n;
		public uint sum;
		
		public PBottle()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			n = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, n);
			proto_util.writeUInt(msdata, sum);
		}
		
		public static void readLoop( MemoryStream msdata, List<PBottle> p )
		{
			short s = proto_util.readShort(msdata);
			// The loop counter n is a local of this static method and is unrelated to the field n.
			for (int n = 0; n < s; n++)
			{
				PBottle _v = new PBottle();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PBottle> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBottle _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
