/*
 * Decodes message 76_4: an unsigned short result code, then an info string read with readString.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneNoteMsg_76_4 : BaseProto
	{
		public ushort code;
		public string info = string.Empty;
		
		public ZoneNoteMsg_76_4()
		{
		}
		
		/// <summary>
		/// 76*256 + 4 = 19460.
		/// </summary>
		public static int getCode()
		{
			return 19460;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.info = proto_util.readString(msdata);
		}
	}
}
