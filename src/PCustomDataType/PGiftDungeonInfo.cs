/*
 * Round-trips endTime, id and remainTimes as three unsigned integers in a fixed order, either
 * singly or as a list behind a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGiftDungeonInfo : BaseProto
	{
		public uint endTime;
		public uint id;
		public uint remainTimes;
		
		public PGiftDungeonInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			endTime = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
			remainTimes = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, endTime);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, remainTimes);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGiftDungeonInfo> p )
		{
			// The count is read as a short, so a stream value of 2 yields two new entries appended
			// to p, and zero or less yields none.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGiftDungeonInfo _v = new PGiftDungeonInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGiftDungeonInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGiftDungeonInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
