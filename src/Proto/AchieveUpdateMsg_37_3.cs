/*
 * Decodes message 9475 as two signed ints, one uint and then a list of uints, all read from the
 * same stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AchieveUpdateMsg_37_3 : BaseProto
	{
		public int subtype;
		public int type;
		public uint n;
		public List<uint> doList = new List<uint>();
		
		public AchieveUpdateMsg_37_3()
		{
		}
		
		/// <summary>
		/// 37*256 + 3 = 9475.
		/// </summary>
		public static int getCode()
		{
			return 9475;
		}

		public void read(MemoryStream msdata)
		{
			// subtype comes before type on the wire; the reads follow that positional layout.
			this.subtype = proto_util.readInt(msdata);
			this.type = proto_util.readInt(msdata);
			this.n = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, this.doList);
		}
	}
}
