/*
 * Decodes reply 13-36, whose whole body is one unsigned 16-bit value stored in code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SkillExchangeSkillMsg_13_36 : BaseProto
	{
		public ushort code;
		
		public SkillExchangeSkillMsg_13_36()
		{
		}
		
		/// <summary>
		/// 13*256 + 36 = 3364.
		/// </summary>
		public static int getCode()
		{
			return 3364;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
