/*
 * Decodes message 76_25: a result code, a PZoneMomentComment list, then the moment id.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneCommentMsg_76_25 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PZoneMomentComment> comment = new List<PCustomDataType.PZoneMomentComment>();
		public uint momentId;
		
		public ZoneCommentMsg_76_25()
		{
		}
		
		/// <summary>
		/// 76*256 + 25 = 19481.
		/// </summary>
		public static int getCode()
		{
			return 19481;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PZoneMomentComment.readLoop(msdata, this.comment);
			// momentId follows the comment list, so it is read only after readLoop has taken every
			// comment.
			this.momentId = proto_util.readUInt(msdata);
		}
	}
}
