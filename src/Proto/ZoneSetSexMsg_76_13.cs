/*
 * Decodes message 76_13, whose body is one sex value read as a single unsigned byte.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneSetSexMsg_76_13 : BaseProto
	{
		public byte sex;
		
		public ZoneSetSexMsg_76_13()
		{
		}
		
		/// <summary>
		/// 76*256 + 13 = 19469.
		/// </summary>
		public static int getCode()
		{
			return 19469;
		}

		public void read(MemoryStream msdata)
		{
			this.sex = proto_util.readUByte(msdata);
		}
	}
}
