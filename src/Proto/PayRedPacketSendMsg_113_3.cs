/*
 * Decodes reply 113-3, whose whole body is one unsigned 16-bit value that read stores in code and
 * leaves the stream after.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayRedPacketSendMsg_113_3 : BaseProto
	{
		public ushort code;
		
		public PayRedPacketSendMsg_113_3()
		{
		}
		
		/// <summary>
		/// 113*256 + 3 = 28931.
		/// </summary>
		public static int getCode()
		{
			return 28931;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
