/*
 * Holds no fields, so read and write touch no bytes and an element takes no space on the wire. A
 * list is sent as its 16-bit count only, and readLoop rebuilds that many empty instances and
 * appends them to p.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PKwFinalActor : BaseProto
	{
		
		public PKwFinalActor()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PKwFinalActor> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PKwFinalActor _v = new PKwFinalActor();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PKwFinalActor> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PKwFinalActor _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
