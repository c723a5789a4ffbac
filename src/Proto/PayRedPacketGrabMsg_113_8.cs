/*
 * Decodes reply 28936, whose payload is a single ushort read into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayRedPacketGrabMsg_113_8 : BaseProto
	{
		public ushort code;
		
		public PayRedPacketGrabMsg_113_8()
		{
		}
		
		/// <summary>
		/// 113*256 + 8 = 28936.
		/// </summary>
		public static int getCode()
		{
			return 28936;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
