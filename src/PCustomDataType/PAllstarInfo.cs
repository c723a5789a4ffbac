/*
 * A record with no fields, so read and write touch nothing in the stream. readLoop still consumes
 * the short count and appends that many empty instances, and writeLoop writes only the count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PAllstarInfo : BaseProto
	{
		
		public PAllstarInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PAllstarInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PAllstarInfo _v = new PAllstarInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PAllstarInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PAllstarInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
