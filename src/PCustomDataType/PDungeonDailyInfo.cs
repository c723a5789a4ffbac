/*
 * Round-trips a map id and a signed grade through a MemoryStream with proto_util, either singly or
 * as a list behind a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PDungeonDailyInfo : BaseProto
	{
		public uint mapid;
		public int grade;
		
		public PDungeonDailyInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			mapid = proto_util.readUInt(msdata);
			grade = proto_util.readInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, mapid);
			// grade is signed but goes out as a uint; the cast keeps the bit pattern, so -1 is
			// written as 4294967295 and is read back with readInt.
			proto_util.writeUInt(msdata, (uint)grade);
		}
		
		public static void readLoop( MemoryStream msdata, List<PDungeonDailyInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PDungeonDailyInfo _v = new PDungeonDailyInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PDungeonDailyInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PDungeonDailyInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
