/*
 * Decodes message 160/14, whose payload is a single ushort read into code and nothing more.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarInviteHelpMsg_160_14 : BaseProto
	{
		public ushort code;
		
		public MiningWarInviteHelpMsg_160_14()
		{
		}
		
		/// <summary>
		/// 160*256 + 14 = 40974.
		/// </summary>
		public static int getCode()
		{
			return 40974;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
