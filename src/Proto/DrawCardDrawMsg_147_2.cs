/*
 * Decodes a draw card reply: a ushort result code, a signed int pos, then an unsigned int times,
 * in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DrawCardDrawMsg_147_2 : BaseProto
	{
		public ushort code;
		public int pos;
		public uint times;
		
		public DrawCardDrawMsg_147_2()
		{
		}
		
		/// <summary>
		/// 147*256 + 2 = 37634.
		/// </summary>
		public static int getCode()
		{
			return 37634;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.pos = proto_util.readInt(msdata);
			this.times = proto_util.readUInt(msdata);
		}
	}
}
