/*
 * An empty record: read and write change nothing, while readLoop still consumes the short count
 * and adds that many blank instances to p.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PFlowerRecv : BaseProto
	{
		
		public PFlowerRecv()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PFlowerRecv> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PFlowerRecv _v = new PFlowerRecv();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PFlowerRecv> p )
		{
			// The count is the only data written for a list of this type.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFlowerRecv _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
