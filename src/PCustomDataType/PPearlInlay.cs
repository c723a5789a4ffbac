/*
 * Serializes a PKeyValue list followed by an unsigned type. The list comes first, so its short
 * count is the first thing read.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPearlInlay : BaseProto
	{
		public List<PKeyValue> inlayList = new List<PKeyValue>();
		public uint type;
		
		public PPearlInlay()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			// Appends to inlayList rather than replacing it, so reading twice into one instance
			// keeps both sets.
			PKeyValue.readLoop(msdata, inlayList);
			type = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			PKeyValue.writeLoop(msdata, inlayList);
			proto_util.writeUInt(msdata, type);
		}
		
		public static void readLoop( MemoryStream msdata, List<PPearlInlay> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPearlInlay _v = new PPearlInlay();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPearlInlay> p )
		{
			// A list with more than 32767 entries wraps into a negative count when cast to short,
			// and a negative count makes readLoop's loop run no times.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPearlInlay _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
