/*
 * Decodes reply 28933, whose payload is a single ushort read into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayRedPacketPacketDetailMsg_113_5 : BaseProto
	{
		public ushort code;
		
		public PayRedPacketPacketDetailMsg_113_5()
		{
		}
		
		/// <summary>
		/// 113*256 + 5 = 28933.
		/// </summary>
		public static int getCode()
		{
			return 28933;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
