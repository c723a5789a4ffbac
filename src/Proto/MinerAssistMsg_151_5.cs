/*
 * Decodes message 151/5: a one-byte code, a ulong roleId, a string name and a uint cost, in that
 * order. In the 151 group code is a byte, not the ushort used in the other groups.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MinerAssistMsg_151_5 : BaseProto
	{
		public byte code;
		public ulong roleId;
		public string name = string.Empty;
		public uint cost;
		
		public MinerAssistMsg_151_5()
		{
		}
		
		/// <summary>
		/// 151*256 + 5 = 38661.
		/// </summary>
		public static int getCode()
		{
			return 38661;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUByte(msdata);
			this.roleId = proto_util.readULong(msdata);
			this.name = proto_util.readString(msdata);
			this.cost = proto_util.readUInt(msdata);
		}
	}
}
