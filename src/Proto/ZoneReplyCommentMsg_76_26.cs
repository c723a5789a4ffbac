/*
 * Decodes message 76_26 with the same layout as 76_25: a result code, a PZoneMomentComment list,
 * then the moment id after the list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneReplyCommentMsg_76_26 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PZoneMomentComment> comment = new List<PCustomDataType.PZoneMomentComment>();
		public uint momentId;
		
		public ZoneReplyCommentMsg_76_26()
		{
		}
		
		/// <summary>
		/// 76*256 + 26 = 19482.
		/// </summary>
		public static int getCode()
		{
			return 19482;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PZoneMomentComment.readLoop(msdata, this.comment);
			this.momentId = proto_util.readUInt(msdata);
		}
	}
}
