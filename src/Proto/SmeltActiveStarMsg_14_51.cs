/*
 * Decodes a ushort code followed by the uints id and selectId, reading them back to back in that
 * order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltActiveStarMsg_14_51 : BaseProto
	{
		public ushort code;
		public uint id;
		public uint selectId;
		
		public SmeltActiveStarMsg_14_51()
		{
		}
		
		/// <summary>
		/// 14*256 + 51 = 3635.
		/// </summary>
		public static int getCode()
		{
			return 3635;
		}

		public void read(MemoryStream msdata)
		{
			// code comes first in the stream, ahead of both ids.
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.selectId = proto_util.readUInt(msdata);
		}
	}
}
