/*
 * Carries a boss type with an hour and a minute as three uint fields and serializes them in that
 * fixed order. Nothing here checks ranges, so a value such as an hour above 23 passes through read
 * and write unchanged.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PSummonNextTime : BaseProto
	{
		public uint bossType;
		public uint hour;
		public uint min;
		
		public PSummonNextTime()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			bossType = proto_util.readUInt(msdata);
			hour = proto_util.readUInt(msdata);
			min = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, bossType);
			proto_util.writeUInt(msdata, hour);
			proto_util.writeUInt(msdata, min);
		}
		
		public static void readLoop( MemoryStream msdata, List<PSummonNextTime> p )
		{
			// Each entry is read into a new instance and appended; existing entries in p are kept.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PSummonNextTime _v = new PSummonNextTime();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PSummonNextTime> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PSummonNextTime _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
