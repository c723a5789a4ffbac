/*
 * Converts one daily reward entry to and from a MemoryStream, with day carried as a single byte
 * between uint fields. read mirrors write, so the byte-sized day must keep its position or state
 * would be read from the wrong offset.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PSevenDayDailyReward : BaseProto
	{
		public uint max;
		public uint n;
		public byte day;
		public uint state;
		
		public PSevenDayDailyReward()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			max = proto_util.readUInt(msdata);
			n = proto_util.readUInt(msdata);
			day = proto_util.readUByte(msdata);
			state = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, max);
			proto_util.writeUInt(msdata, n);
			proto_util.writeUByte(msdata, day);
			proto_util.writeUInt(msdata, state);
		}
		
		public static void readLoop( MemoryStream msdata, List<PSevenDayDailyReward> p )
		{
			short s = proto_util.readShort(msdata);
			// The local n is only the loop index; the record's own n field is filled by _v.read.
			for (int n = 0; n < s; n++)
			{
				PSevenDayDailyReward _v = new PSevenDayDailyReward();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PSevenDayDailyReward> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PSevenDayDailyReward _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
