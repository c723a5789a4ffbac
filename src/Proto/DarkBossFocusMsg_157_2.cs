/*
 * Decodes a dark boss focus message: an unsigned int opType, then the unsigned int bossId.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossFocusMsg_157_2 : BaseProto
	{
		public uint opType;
		public uint bossId;
		
		public DarkBossFocusMsg_157_2()
		{
		}
		
		/// <summary>
		/// 157*256 + 2 = 40194.
		/// </summary>
		public static int getCode()
		{
			return 40194;
		}

		public void read(MemoryStream msdata)
		{
			this.opType = proto_util.readUInt(msdata);
			this.bossId = proto_util.readUInt(msdata);
		}
	}
}
