/*
 * Reads and writes a name string followed by the unsigned integers job and roleId, plus list
 * helpers that put a short count in front.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PFlowerRole : BaseProto
	{
		public string name = string.Empty;
		public uint job;
		public uint roleId;
		
		public PFlowerRole()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			// The string comes first, so job starts wherever readString leaves the stream; reading
			// the fields out of order would misparse everything after.
			name = proto_util.readString(msdata);
			job = proto_util.readUInt(msdata);
			roleId = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, job);
			proto_util.writeUInt(msdata, roleId);
		}
		
		public static void readLoop( MemoryStream msdata, List<PFlowerRole> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PFlowerRole _v = new PFlowerRole();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PFlowerRole> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFlowerRole _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
