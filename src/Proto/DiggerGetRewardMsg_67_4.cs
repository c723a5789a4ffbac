/*
 * Decodes a digger reward claim reply whose body is one ushort result code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DiggerGetRewardMsg_67_4 : BaseProto
	{
		public ushort code;
		
		public DiggerGetRewardMsg_67_4()
		{
		}
		
		/// <summary>
		/// 67*256 + 4 = 17156.
		/// </summary>
		public static int getCode()
		{
			return 17156;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
