/*
 * Carries three signed counters in the order maxPrayTimes, prayTimes, type. write casts them to
 * unsigned, and read takes them back with readInt.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPrayInfo : BaseProto
	{
		public int maxPrayTimes;
		public int prayTimes;
		public int type;
		
		public PPrayInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			maxPrayTimes = proto_util.readInt(msdata);
			prayTimes = proto_util.readInt(msdata);
			type = proto_util.readInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			// The unchecked cast keeps the bits, so a count of -2 is written as 4294967294.
			proto_util.writeUInt(msdata, (uint)maxPrayTimes);
			proto_util.writeUInt(msdata, (uint)prayTimes);
			proto_util.writeUInt(msdata, (uint)type);
		}
		
		public static void readLoop( MemoryStream msdata, List<PPrayInfo> p )
		{
			// readLoop adds to p and leaves any entries already there.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPrayInfo _v = new PPrayInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPrayInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPrayInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
