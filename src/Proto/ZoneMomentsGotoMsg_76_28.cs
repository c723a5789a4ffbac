/*
 * Decodes message 76_28: page and page total as unsigned shorts, a 32-bit role id, then that
 * page's PZoneMoment list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneMomentsGotoMsg_76_28 : BaseProto
	{
		public ushort page;
		public ushort pageSum;
		public uint roleId;
		public List<PCustomDataType.PZoneMoment> list = new List<PCustomDataType.PZoneMoment>();
		
		public ZoneMomentsGotoMsg_76_28()
		{
		}
		
		/// <summary>
		/// 76*256 + 28 = 19484.
		/// </summary>
		public static int getCode()
		{
			return 19484;
		}

		public void read(MemoryStream msdata)
		{
			this.page = proto_util.readUShort(msdata);
			this.pageSum = proto_util.readUShort(msdata);
			this.roleId = proto_util.readUInt(msdata);
			// The list is read last, after all three scalars have been taken from the stream.
			PCustomDataType.PZoneMoment.readLoop(msdata, this.list);
		}
	}
}
