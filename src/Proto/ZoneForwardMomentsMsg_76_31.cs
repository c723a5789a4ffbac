/*
 * Decodes message 76_31: an unsigned short result code, then a list of PZoneMoment entries filled
 * by readLoop.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneForwardMomentsMsg_76_31 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PZoneMoment> moment = new List<PCustomDataType.PZoneMoment>();
		
		public ZoneForwardMomentsMsg_76_31()
		{
		}
		
		/// <summary>
		/// 76*256 + 31 = 19487.
		/// </summary>
		public static int getCode()
		{
			return 19487;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PZoneMoment.readLoop(msdata, this.moment);
		}
	}
}
