/*
 * Decodes three ushorts in order: code, id, num. All three have the same width, so only the order
 * of the read calls decides which value lands in which field.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ExchangeDoMsg_16_2 : BaseProto
	{
		public ushort code;
		public ushort id;
		public ushort num;
		
		public ExchangeDoMsg_16_2()
		{
		}
		
		/// <summary>
		/// 16*256 + 2 = 4098.
		/// </summary>
		public static int getCode()
		{
			return 4098;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUShort(msdata);
			this.num = proto_util.readUShort(msdata);
		}
	}
}
