/*
 * Decodes message 15/4, whose payload is a single value read with readUInt and stored in the uint
 * field friendName.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MallNoticeGiveMsg_15_4 : BaseProto
	{
		public uint friendName;
		
		public MallNoticeGiveMsg_15_4()
		{
		}
		
		/// <summary>
		/// 15*256 + 4 = 3844.
		/// </summary>
		public static int getCode()
		{
			return 3844;
		}

		public void read(MemoryStream msdata)
		{
			this.friendName = proto_util.readUInt(msdata);
		}
	}
}
