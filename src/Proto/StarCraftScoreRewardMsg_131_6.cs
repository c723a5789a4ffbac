/*
 * Decodes a message whose only content is one ushort, which read places into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarCraftScoreRewardMsg_131_6 : BaseProto
	{
		public ushort code;
		
		public StarCraftScoreRewardMsg_131_6()
		{
		}
		
		/// <summary>
		/// 131*256 + 6 = 33542.
		/// </summary>
		public static int getCode()
		{
			return 33542;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
