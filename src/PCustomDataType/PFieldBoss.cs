/*
 * Has no fields, so read and write touch nothing, and a serialized list of this type is just its
 * short count with no element bytes after it.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PFieldBoss : BaseProto
	{
		
		public PFieldBoss()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PFieldBoss> p )
		{
			// With s = 3, three empty instances are added to p and no further bytes are consumed.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PFieldBoss _v = new PFieldBoss();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PFieldBoss> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFieldBoss _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
