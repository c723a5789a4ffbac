/*
 * Serializes a name string followed by an unsigned lvl. It is the element type of PRankActivity's
 * role list, read and written through readLoop and writeLoop with a short count ahead of the
 * entries.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRankActivityRole : BaseProto
	{
		public string roleName = string.Empty;
		public uint lvl;
		
		public PRankActivityRole()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			roleName = proto_util.readString(msdata);
			lvl = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			// The string comes first, so where lvl sits in the stream depends on how writeString
			// encodes roleName.
			proto_util.writeString(msdata, roleName);
			proto_util.writeUInt(msdata, lvl);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRankActivityRole> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRankActivityRole _v = new PRankActivityRole();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRankActivityRole> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRankActivityRole _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
