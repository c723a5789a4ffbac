/*
 * Decodes message 76_36: an unsigned short result code, then a list of PZoneMoment entries filled
 * by readLoop.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneMomentsDetailMsg_76_36 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PZoneMoment> list = new List<PCustomDataType.PZoneMoment>();
		
		public ZoneMomentsDetailMsg_76_36()
		{
		}
		
		/// <summary>
		/// 76*256 + 36 = 19492.
		/// </summary>
		public static int getCode()
		{
			return 19492;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PZoneMoment.readLoop(msdata, this.list);
		}
	}
}
