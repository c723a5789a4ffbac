/*
 * Holds three uint fields, id, state and curNum, read from and written to a MemoryStream in the
 * same order. readLoop and writeLoop handle a short-counted list of these records.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PActCarnival : BaseProto
	{
		public uint id;
		public uint state;
		public uint curNum;
		
		public PActCarnival()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			state = proto_util.readUInt(msdata);
			curNum = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, state);
			proto_util.writeUInt(msdata, curNum);
		}
		
		public static void readLoop( MemoryStream msdata, List<PActCarnival> p )
		{
			// A count of 0 or below leaves p unchanged. Records are appended and never replace
			// what p already holds.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PActCarnival _v = new PActCarnival();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PActCarnival> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PActCarnival _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
