/*
 * Decodes message 76_33, one page of a follow list: current page and page total as unsigned
 * shorts, then the PZoneMomentFollow entries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneFollowInfoMsg_76_33 : BaseProto
	{
		public ushort page;
		public ushort pageSum;
		public List<PCustomDataType.PZoneMomentFollow> list = new List<PCustomDataType.PZoneMomentFollow>();
		
		public ZoneFollowInfoMsg_76_33()
		{
		}
		
		/// <summary>
		/// 76*256 + 33 = 19489.
		/// </summary>
		public static int getCode()
		{
			return 19489;
		}

		public void read(MemoryStream msdata)
		{
			this.page = proto_util.readUShort(msdata);
			this.pageSum = proto_util.readUShort(msdata);
			PCustomDataType.PZoneMomentFollow.readLoop(msdata, this.list);
		}
	}
}
