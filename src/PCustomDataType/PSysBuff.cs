/*
 * Declares a record without fields: read and write are empty, so writeLoop emits just the short
 * count and readLoop adds that many blank PSysBuff instances to the list.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PSysBuff : BaseProto
	{
		
		public PSysBuff()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PSysBuff> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PSysBuff _v = new PSysBuff();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PSysBuff> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PSysBuff _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
