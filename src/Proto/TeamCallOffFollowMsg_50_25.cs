/*
 * Decodes a message whose only content is one ushort, which read places into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamCallOffFollowMsg_50_25 : BaseProto
	{
		public ushort code;
		
		public TeamCallOffFollowMsg_50_25()
		{
		}
		
		/// <summary>
		/// 50*256 + 25 = 12825.
		/// </summary>
		public static int getCode()
		{
			return 12825;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
