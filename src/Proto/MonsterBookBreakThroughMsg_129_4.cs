/*
 * Decodes reply 33028, whose whole payload is one unsigned short that read stores in code. Nothing
 * past that ushort is consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MonsterBookBreakThroughMsg_129_4 : BaseProto
	{
		public ushort code;
		
		public MonsterBookBreakThroughMsg_129_4()
		{
		}
		
		/// <summary>
		/// 129*256 + 4 = 33028.
		/// </summary>
		public static int getCode()
		{
			return 33028;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
