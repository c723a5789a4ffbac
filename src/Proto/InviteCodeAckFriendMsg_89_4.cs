/*
 * Decodes message 22788, whose whole body is one ushort code that read takes from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class InviteCodeAckFriendMsg_89_4 : BaseProto
	{
		public ushort code;
		
		public InviteCodeAckFriendMsg_89_4()
		{
		}
		
		/// <summary>
		/// 89*256 + 4 = 22788.
		/// </summary>
		public static int getCode()
		{
			return 22788;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
