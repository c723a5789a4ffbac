/*
 * Has no fields, so each element's read and write is empty, and only the list count from readLoop
 * and writeLoop reaches the stream.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPullObject : BaseProto
	{
		
		public PPullObject()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PPullObject> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPullObject _v = new PPullObject();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPullObject> p )
		{
			// A list larger than 32767 wraps when cast to short and goes out as a negative count.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPullObject _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
