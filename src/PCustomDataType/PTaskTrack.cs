/*
 * Converts one tracking entry of three uint fields, n, sum and id, to and from a MemoryStream;
 * PTaskDoing carries a list of them. The field n is separate from the loop index n in readLoop,
 * which counts parsed records up to the short count read first.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PTaskTrack : BaseProto
	{
		public uint n;
		public uint sum;
		public uint id;
		
		public PTaskTrack()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			n = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, n);
			proto_util.writeUInt(msdata, sum);
			proto_util.writeUInt(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PTaskTrack> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PTaskTrack _v = new PTaskTrack();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PTaskTrack> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTaskTrack _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
