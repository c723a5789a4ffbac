/*
 * Serializes one wardrobe group: an unsigned type followed by a nested list of PKvt entries, which
 * PKvt's own loop methods frame with a count. A list of wardrobes nests these lists inside
 * readLoop's short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PWardrobe : BaseProto
	{
		public uint type;
		public List<PKvt> wardrobeList = new List<PKvt>();
		
		public PWardrobe()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			type = proto_util.readUInt(msdata);
			// Entries are appended to wardrobeList rather than replacing it.
			PKvt.readLoop(msdata, wardrobeList);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, type);
			PKvt.writeLoop(msdata, wardrobeList);
		}
		
		public static void readLoop( MemoryStream msdata, List<PWardrobe> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PWardrobe _v = new PWardrobe();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PWardrobe> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWardrobe _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
