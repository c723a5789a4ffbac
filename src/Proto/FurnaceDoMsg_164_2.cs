/*
 * Decodes one ushort result code; read takes nothing else from the stream, and code stays 0 until
 * it runs.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FurnaceDoMsg_164_2 : BaseProto
	{
		public ushort code;
		
		public FurnaceDoMsg_164_2()
		{
		}
		
		/// <summary>
		/// 164*256 + 2 = 41986.
		/// </summary>
		public static int getCode()
		{
			return 41986;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
