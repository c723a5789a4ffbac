/*
 * Decodes message 51_3, whose body is one unsigned short result code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WingTalentUpMsg_51_3 : BaseProto
	{
		public ushort code;
		
		public WingTalentUpMsg_51_3()
		{
		}
		
		/// <summary>
		/// 51*256 + 3 = 13059.
		/// </summary>
		public static int getCode()
		{
			return 13059;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
