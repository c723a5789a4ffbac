/*
 * Reads a ushort code and then two uints, isSelf and isAgree. Both flags are read as uints, not as
 * bools, so any uint value can arrive.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamReplyApplyLeaderMsg_50_34 : BaseProto
	{
		public ushort code;
		public uint isSelf;
		public uint isAgree;
		
		public TeamReplyApplyLeaderMsg_50_34()
		{
		}
		
		/// <summary>
		/// 50*256 + 34 = 12834.
		/// </summary>
		public static int getCode()
		{
			return 12834;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.isSelf = proto_util.readUInt(msdata);
			this.isAgree = proto_util.readUInt(msdata);
		}
	}
}
