/*
 * Decodes a ushort code followed by a uint roleId, read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamAnswerApplyMsg_50_7 : BaseProto
	{
		public ushort code;
		public uint roleId;
		
		public TeamAnswerApplyMsg_50_7()
		{
		}
		
		/// <summary>
		/// 50*256 + 7 = 12807.
		/// </summary>
		public static int getCode()
		{
			return 12807;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readUInt(msdata);
		}
	}
}
