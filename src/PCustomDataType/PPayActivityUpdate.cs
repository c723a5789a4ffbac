/*
 * Carries an id, a value and a PPayData list through a MemoryStream. read consumes the fields in
 * the order write emits them, and the list goes last with the short count that PPayData.writeLoop
 * writes.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPayActivityUpdate : BaseProto
	{
		public uint id;
		public uint value;
		public List<PPayData> state = new List<PPayData>();
		
		public PPayActivityUpdate()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			value = proto_util.readUInt(msdata);
			// Entries are added to state rather than replacing it, so a reused instance
			// accumulates them.
			PPayData.readLoop(msdata, state);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, value);
			PPayData.writeLoop(msdata, state);
		}
		
		public static void readLoop( MemoryStream msdata, List<PPayActivityUpdate> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPayActivityUpdate _v = new PPayActivityUpdate();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPayActivityUpdate> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPayActivityUpdate _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
