/*
 * Decodes message 151/8 as a byte code followed by a ulong roleId, the same leading pair as 151/5
 * and 151/7.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MinerMinerEndMsg_151_8 : BaseProto
	{
		public byte code;
		public ulong roleId;
		
		public MinerMinerEndMsg_151_8()
		{
		}
		
		/// <summary>
		/// 151*256 + 8 = 38664.
		/// </summary>
		public static int getCode()
		{
			return 38664;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUByte(msdata);
			this.roleId = proto_util.readULong(msdata);
		}
	}
}
