/*
 * Decodes message 13-37 into a 16-bit code followed by exchangeKillInfo, a single unsigned 32-bit
 * value.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SkillExchangeSkillInfoMsg_13_37 : BaseProto
	{
		public ushort code;
		public uint exchangeKillInfo;
		
		public SkillExchangeSkillInfoMsg_13_37()
		{
		}
		
		/// <summary>
		/// 13*256 + 37 = 3365.
		/// </summary>
		public static int getCode()
		{
			return 3365;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.exchangeKillInfo = proto_util.readUInt(msdata);
		}
	}
}
