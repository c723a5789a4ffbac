/*
 * Decodes a blood ruin reward reply whose body is one ushort result code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonBloodRuinRewardMsg_8_76 : BaseProto
	{
		public ushort code;
		
		public DungeonBloodRuinRewardMsg_8_76()
		{
		}
		
		/// <summary>
		/// 8*256 + 76 = 2124.
		/// </summary>
		public static int getCode()
		{
			return 2124;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
