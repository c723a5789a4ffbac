namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SkillExchangeSkillMsg_13_36 : BaseProto
	{
		public uint code;
		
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
			this.code = proto_util.readUInt(msdata);
		}
	}
}
