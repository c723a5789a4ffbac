namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PAchieve : BaseProto
	{
		public List<ushort> doList = new List<ushort>();
		public int type;
		public int subtype;
		public List<ushort> doneList = new List<ushort>();
		public uint n;
		
		public PAchieve()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			proto_util.readLoopUShort(msdata, doList);
			type = proto_util.readInt(msdata);
			subtype = proto_util.readInt(msdata);
			proto_util.readLoopUShort(msdata, doneList);
			n = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeLoopUShort(msdata, doList);
			proto_util.writeUInt(msdata, (uint)type);
			proto_util.writeUInt(msdata, (uint)subtype);
			proto_util.writeLoopUShort(msdata, doneList);
			proto_util.writeUInt(msdata, n);
		}
		
		public static void readLoop( MemoryStream msdata, List<PAchieve> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PAchieve _v = new PAchieve();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PAchieve> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PAchieve _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
