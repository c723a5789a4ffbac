/*
 * Pairs a uint key with a uint list, and frames lists of pairs with a short count. read must take
 * the key before the list, matching write. The list's own encoding comes from readLoopUInt and
 * writeLoopUInt.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PKeyList : BaseProto
	{
		public uint key;
		public List<uint> list = new List<uint>();
		
		public PKeyList()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			key = proto_util.readUInt(msdata);
			// Passes the existing list object rather than replacing it.
			proto_util.readLoopUInt(msdata, list);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, key);
			proto_util.writeLoopUInt(msdata, list);
		}
		
		public static void readLoop( MemoryStream msdata, List<PKeyList> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PKeyList _v = new PKeyList();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PKeyList> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PKeyList _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
