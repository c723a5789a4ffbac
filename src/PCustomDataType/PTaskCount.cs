/*
 * Converts a task counter of three uint fields, type, accept and total, to and from a
 * MemoryStream. read mirrors write exactly, and readLoop and writeLoop frame lists with a short
 * count; readLoop appends to the given list rather than replacing its contents.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PTaskCount : BaseProto
	{
		public uint type;
		public uint accept;
		public uint total;
		
		public PTaskCount()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			type = proto_util.readUInt(msdata);
			accept = proto_util.readUInt(msdata);
			total = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, type);
			proto_util.writeUInt(msdata, accept);
			proto_util.writeUInt(msdata, total);
		}
		
		public static void readLoop( MemoryStream msdata, List<PTaskCount> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PTaskCount _v = new PTaskCount();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PTaskCount> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTaskCount _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
