/*
 * Decodes message 9483, whose payload is one ushort stored in code and nothing else.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AchieveUpgradeTitleMsg_37_11 : BaseProto
	{
		public ushort code;
		
		public AchieveUpgradeTitleMsg_37_11()
		{
		}
		
		/// <summary>
		/// 37*256 + 11 = 9483.
		/// </summary>
		public static int getCode()
		{
			return 9483;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
