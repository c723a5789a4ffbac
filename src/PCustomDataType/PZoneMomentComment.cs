/*
 * Serializes one comment on a zone post: a nested list of PZoneMomentRole entries followed by an
 * unsigned content value. The role list comes first with its own count prefix, and readLoop and
 * writeLoop frame lists of comments with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PZoneMomentComment : BaseProto
	{
		public List<PZoneMomentRole> roleName = new List<PZoneMomentRole>();
		public uint content;
		
		public PZoneMomentComment()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			PZoneMomentRole.readLoop(msdata, roleName);
			// content is an unsigned number, not a string.
			content = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			PZoneMomentRole.writeLoop(msdata, roleName);
			proto_util.writeUInt(msdata, content);
		}
		
		public static void readLoop( MemoryStream msdata, List<PZoneMomentComment> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PZoneMomentComment _v = new PZoneMomentComment();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PZoneMomentComment> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneMomentComment _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
