/*
 * Has no fields. read and write do nothing, so a list of these carries only the short count
 * handled by readLoop and writeLoop.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PZoneShake : BaseProto
	{
		
		public PZoneShake()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PZoneShake> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PZoneShake _v = new PZoneShake();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PZoneShake> p )
		{
			// Each element's write does nothing, so only this count reaches the stream.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneShake _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
