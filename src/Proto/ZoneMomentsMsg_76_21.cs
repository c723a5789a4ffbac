/*
 * Decodes message 76_21: page, the PZoneMoment list, then pageSum and tag.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneMomentsMsg_76_21 : BaseProto
	{
		public ushort page;
		public List<PCustomDataType.PZoneMoment> list = new List<PCustomDataType.PZoneMoment>();
		public ushort pageSum;
		public uint tag;
		
		public ZoneMomentsMsg_76_21()
		{
		}
		
		/// <summary>
		/// 76*256 + 21 = 19477.
		/// </summary>
		public static int getCode()
		{
			return 19477;
		}

		public void read(MemoryStream msdata)
		{
			this.page = proto_util.readUShort(msdata);
			PCustomDataType.PZoneMoment.readLoop(msdata, this.list);
			// pageSum follows the list rather than page, so it can be read only after readLoop has
			// taken every moment.
			this.pageSum = proto_util.readUShort(msdata);
			this.tag = proto_util.readUInt(msdata);
		}
	}
}
