/*
 * No fields are declared, so read and write leave the stream untouched, and a list is encoded only
 * as the short count from writeLoop.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PWoodsFriendInfo : BaseProto
	{
		
		public PWoodsFriendInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PWoodsFriendInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PWoodsFriendInfo _v = new PWoodsFriendInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PWoodsFriendInfo> p )
		{
			// For an empty list this writes just a zero count.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWoodsFriendInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
