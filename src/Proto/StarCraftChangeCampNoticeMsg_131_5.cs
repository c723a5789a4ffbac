/*
 * Decodes a message whose only content is one uint, which read stores in changeCampTime.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarCraftChangeCampNoticeMsg_131_5 : BaseProto
	{
		public uint changeCampTime;
		
		public StarCraftChangeCampNoticeMsg_131_5()
		{
		}
		
		/// <summary>
		/// 131*256 + 5 = 33541.
		/// </summary>
		public static int getCode()
		{
			return 33541;
		}

		public void read(MemoryStream msdata)
		{
			this.changeCampTime = proto_util.readUInt(msdata);
		}
	}
}
