namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPayData : BaseProto
	{
		public uint state;
		public uint times;
		
		public PPayData()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			state = proto_util.readUInt(msdata);
			times = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, state);
			proto_util.writeUInt(msdata, times);
		}
		
		public static void readLoop( MemoryStream msdata, List<PPayData> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPayData _v = new PPayData();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPayData> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPayData _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
