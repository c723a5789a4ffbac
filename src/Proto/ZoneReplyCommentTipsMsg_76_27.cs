/*
 * Decodes message 76_27, whose body is only a PZoneMoment list stored in tips, with no result code
 * before it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneReplyCommentTipsMsg_76_27 : BaseProto
	{
		public List<PCustomDataType.PZoneMoment> tips = new List<PCustomDataType.PZoneMoment>();
		
		public ZoneReplyCommentTipsMsg_76_27()
		{
		}
		
		/// <summary>
		/// 76*256 + 27 = 19483.
		/// </summary>
		public static int getCode()
		{
			return 19483;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PZoneMoment.readLoop(msdata, this.tips);
		}
	}
}
