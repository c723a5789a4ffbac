/*
 * Decodes message 89/3 (getCode 22787) by reading a ushort code and then a uint targetId from the
 * stream; swapping these reads would misalign the bytes each one consumes.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class InviteCodeGetRewardMsg_89_3 : BaseProto
	{
		public ushort code;
		public uint targetId;
		
		public InviteCodeGetRewardMsg_89_3()
		{
		}
		
		/// <summary>
		/// 89*256 + 3 = 22787.
		/// </summary>
		public static int getCode()
		{
			return 22787;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.targetId = proto_util.readUInt(msdata);
		}
	}
}
