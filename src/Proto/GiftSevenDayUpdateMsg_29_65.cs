/*
 * Decodes message 7489: two signed ints, subtype then type, a list of uint values in doList, and a
 * trailing uint.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftSevenDayUpdateMsg_29_65 : BaseProto
	{
		public int subtype;
		public int type;
		public List<uint> doList = new List<uint>();
		public uint n;
		
		public GiftSevenDayUpdateMsg_29_65()
		{
		}
		
		/// <summary>
		/// 29*256 + 65 = 7489.
		/// </summary>
		public static int getCode()
		{
			return 7489;
		}

		public void read(MemoryStream msdata)
		{
			// subtype precedes type on the wire, matching the field order; keep this order.
			this.subtype = proto_util.readInt(msdata);
			this.type = proto_util.readInt(msdata);
			proto_util.readLoopUInt(msdata, this.doList);
			this.n = proto_util.readUInt(msdata);
		}
	}
}
