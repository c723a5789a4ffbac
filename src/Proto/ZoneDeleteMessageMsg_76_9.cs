/*
 * Decodes message 76_9: an unsigned short result code and then an unsigned id, read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneDeleteMessageMsg_76_9 : BaseProto
	{
		public ushort code;
		public uint id;
		
		public ZoneDeleteMessageMsg_76_9()
		{
		}
		
		/// <summary>
		/// 76*256 + 9 = 19465.
		/// </summary>
		public static int getCode()
		{
			return 19465;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
