namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMainChapter : BaseProto
	{
		public uint state;
		
		public PMainChapter()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			state = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, state);
		}
		
		public static void readLoop( MemoryStream msdata, List<PMainChapter> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMainChapter _v = new PMainChapter();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMainChapter> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMainChapter _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
