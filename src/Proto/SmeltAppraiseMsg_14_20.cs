/*
 * Decodes one ushort into code; it is the only field and read takes nothing else from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltAppraiseMsg_14_20 : BaseProto
	{
		public ushort code;
		
		public SmeltAppraiseMsg_14_20()
		{
		}
		
		/// <summary>
		/// 14*256 + 20 = 3604.
		/// </summary>
		public static int getCode()
		{
			return 3604;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
