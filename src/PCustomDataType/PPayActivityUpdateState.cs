namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPayActivityUpdateState : BaseProto
	{
		public byte index;
		public uint state;
		public uint times;
		
		public PPayActivityUpdateState()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			index = proto_util.readUByte(msdata);
			state = proto_util.readUInt(msdata);
			times = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, index);
			proto_util.writeUInt(msdata, state);
			proto_util.writeUInt(msdata, times);
		}
		
		public static void readLoop( MemoryStream msdata, List<PPayActivityUpdateState> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPayActivityUpdateState _v = new PPayActivityUpdateState();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPayActivityUpdateState> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPayActivityUpdateState _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
