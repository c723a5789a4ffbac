/*
 * Moves a single unsigned useTimes value to and from a MemoryStream, and lists of such values
 * behind a short element count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PFireworksInfo : BaseProto
	{
		public uint useTimes;
		
		public PFireworksInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			useTimes = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, useTimes);
		}
		
		public static void readLoop( MemoryStream msdata, List<PFireworksInfo> p )
		{
			// readLoop adds new items to whatever p already holds, so pass an empty list to get
			// only the items in the stream.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PFireworksInfo _v = new PFireworksInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PFireworksInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFireworksInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
