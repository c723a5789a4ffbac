/*
 * A teammate entry made of a role id and a flag, both unsigned and serialised in that order.
 * readLoop and writeLoop frame lists behind a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PDefendTeammate : BaseProto
	{
		public uint roleId;
		public uint flag;
		
		public PDefendTeammate()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			roleId = proto_util.readUInt(msdata);
			flag = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, roleId);
			proto_util.writeUInt(msdata, flag);
		}
		
		public static void readLoop( MemoryStream msdata, List<PDefendTeammate> p )
		{
			// A zero or negative count yields no records, and new records are appended to p.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PDefendTeammate _v = new PDefendTeammate();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PDefendTeammate> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PDefendTeammate _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
