/*
 * Serializes a role reference: name, server id and a 64-bit id, in that order. PZoneMoment uses
 * lists of these for likes, and PZoneMomentComment uses them for its role list. readLoop and
 * writeLoop add a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PZoneMomentRole : BaseProto
	{
		public string name = string.Empty;
		public uint servId;
		public ulong id;
		
		public PZoneMomentRole()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			servId = proto_util.readUInt(msdata);
			// id uses the ulong reader, wider than the uint roleId carried by PZoneMoment.
			id = proto_util.readULong(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, servId);
			proto_util.writeULong(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PZoneMomentRole> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PZoneMomentRole _v = new PZoneMomentRole();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PZoneMomentRole> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneMomentRole _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
