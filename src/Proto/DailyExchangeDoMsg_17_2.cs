/*
 * Decodes a daily exchange reply: a ushort result code, a uint exchange id, then a signed int num,
 * read in that order from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DailyExchangeDoMsg_17_2 : BaseProto
	{
		public ushort code;
		public uint id;
		public int num;
		
		public DailyExchangeDoMsg_17_2()
		{
		}
		
		/// <summary>
		/// 17*256 + 2 = 4354.
		/// </summary>
		public static int getCode()
		{
			return 4354;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.num = proto_util.readInt(msdata);
		}
	}
}
