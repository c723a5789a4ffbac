/*
 * Has no fields, so read and write leave the stream untouched. Only the 16-bit count of a list
 * reaches the wire, and readLoop answers it by appending that many blank instances to the caller's
 * list.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PKwUpdate : BaseProto
	{
		
		public PKwUpdate()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PKwUpdate> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PKwUpdate _v = new PKwUpdate();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PKwUpdate> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PKwUpdate _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
