namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMail : BaseProto
	{
		
		public PMail()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PMail> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMail _v = new PMail();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMail> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMail _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
