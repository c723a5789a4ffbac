/*
 * Carries no data: read and write are empty, so serializing a list writes just its short count,
 * and reading builds that many blank objects.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPvpLdUpdate : BaseProto
	{
		
		public PPvpLdUpdate()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PPvpLdUpdate> p )
		{
			// A count of zero or below leaves p unchanged.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPvpLdUpdate _v = new PPvpLdUpdate();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPvpLdUpdate> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPvpLdUpdate _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
