/*
 * Serializes four unsigned values, time, name, diam and roleId, in that order in both read and
 * write. readLoop and writeLoop handle lists of them through a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRecvPacketRole : BaseProto
	{
		public uint time;
		/// <summary>
		/// name is a uint, not a string, and goes through readUInt and writeUInt like the other
		/// fields.
		/// </summary>
		public uint name;
		public uint diam;
		public uint roleId;
		
		public PRecvPacketRole()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			time = proto_util.readUInt(msdata);
			name = proto_util.readUInt(msdata);
			diam = proto_util.readUInt(msdata);
			roleId = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, time);
			proto_util.writeUInt(msdata, name);
			proto_util.writeUInt(msdata, diam);
			proto_util.writeUInt(msdata, roleId);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRecvPacketRole> p )
		{
			// Records are read back in the order written and appended after any already in p.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRecvPacketRole _v = new PRecvPacketRole();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRecvPacketRole> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRecvPacketRole _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
