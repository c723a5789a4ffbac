/*
 * Decodes a single ushort result code; read takes nothing else, and code is 0 until read is
 * called.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FightPointTitleGetRewardMsg_132_3 : BaseProto
	{
		public ushort code;
		
		public FightPointTitleGetRewardMsg_132_3()
		{
		}
		
		/// <summary>
		/// 132*256 + 3 = 33795.
		/// </summary>
		public static int getCode()
		{
			return 33795;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
