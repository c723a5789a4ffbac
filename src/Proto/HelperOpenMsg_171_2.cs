/*
 * Decodes message 43778: read takes a ushort code, then lastTime through readULong, so lastTime
 * here is a ulong as in message 43777.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class HelperOpenMsg_171_2 : BaseProto
	{
		public ushort code;
		public ulong lastTime;
		
		public HelperOpenMsg_171_2()
		{
		}
		
		/// <summary>
		/// 171*256 + 2 = 43778.
		/// </summary>
		public static int getCode()
		{
			return 43778;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.lastTime = proto_util.readULong(msdata);
		}
	}
}
