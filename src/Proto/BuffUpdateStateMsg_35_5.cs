/*
 * Decodes message 8965 as two uints, objectId and then state, followed by a single byte type. All
 * three are read in declaration order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BuffUpdateStateMsg_35_5 : BaseProto
	{
		public uint objectId;
		public uint state;
		public byte type;
		
		public BuffUpdateStateMsg_35_5()
		{
		}
		
		/// <summary>
		/// 35*256 + 5 = 8965.
		/// </summary>
		public static int getCode()
		{
			return 8965;
		}

		public void read(MemoryStream msdata)
		{
			this.objectId = proto_util.readUInt(msdata);
			this.state = proto_util.readUInt(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
