/*
 * Serializes one achievement record through proto_util in a fixed order: the doList ids, type,
 * subtype, the doneList ids, then n. read and write must keep that order, since the stream has no
 * markers between fields.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PAchieve : BaseProto
	{
		public List<uint> doList = new List<uint>();
		public int type;
		public int subtype;
		public List<uint> doneList = new List<uint>();
		public uint n;
		
		public PAchieve()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			proto_util.readLoopUInt(msdata, doList);
			type = proto_util.readInt(msdata);
			subtype = proto_util.readInt(msdata);
			proto_util.readLoopUInt(msdata, doneList);
			n = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeLoopUInt(msdata, doList);
			// type and subtype go out through writeUInt as their uint cast and are read back with
			// readInt.
			proto_util.writeUInt(msdata, (uint)type);
			proto_util.writeUInt(msdata, (uint)subtype);
			proto_util.writeLoopUInt(msdata, doneList);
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
