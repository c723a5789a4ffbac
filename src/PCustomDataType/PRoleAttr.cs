namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRoleAttr : BaseProto
	{
		
		public PRoleAttr()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PRoleAttr> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRoleAttr _v = new PRoleAttr();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRoleAttr> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRoleAttr _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
