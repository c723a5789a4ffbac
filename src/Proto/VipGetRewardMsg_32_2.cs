/*
 * Reads a ushort code and then one unsigned byte into vip; the ushort must be read first.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class VipGetRewardMsg_32_2 : BaseProto
	{
		public ushort code;
		public byte vip;
		
		public VipGetRewardMsg_32_2()
		{
		}
		
		/// <summary>
		/// 32*256 + 2 = 8194.
		/// </summary>
		public static int getCode()
		{
			return 8194;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.vip = proto_util.readUByte(msdata);
		}
	}
}
