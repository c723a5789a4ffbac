/*
 * Decodes message 3-43 into a 16-bit code followed by critList, which is a single unsigned 32-bit
 * value and not a list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RoleGoldBuyMsg_3_43 : BaseProto
	{
		public ushort code;
		public uint critList;
		
		public RoleGoldBuyMsg_3_43()
		{
		}
		
		/// <summary>
		/// 3*256 + 43 = 811.
		/// </summary>
		public static int getCode()
		{
			return 811;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.critList = proto_util.readUInt(msdata);
		}
	}
}
