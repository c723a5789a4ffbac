/*
 * Decodes a message whose only content is one ushort, which read places into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamAgreeInviteMsg_50_5 : BaseProto
	{
		public ushort code;
		
		public TeamAgreeInviteMsg_50_5()
		{
		}
		
		/// <summary>
		/// 50*256 + 5 = 12805.
		/// </summary>
		public static int getCode()
		{
			return 12805;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
