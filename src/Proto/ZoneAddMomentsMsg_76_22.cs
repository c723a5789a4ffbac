/*
 * Decodes message 76_22: an unsigned short result code, then a list of PZoneMoment entries filled
 * by readLoop.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneAddMomentsMsg_76_22 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PZoneMoment> moment = new List<PCustomDataType.PZoneMoment>();
		
		public ZoneAddMomentsMsg_76_22()
		{
		}
		
		/// <summary>
		/// 76*256 + 22 = 19478.
		/// </summary>
		public static int getCode()
		{
			return 19478;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PZoneMoment.readLoop(msdata, this.moment);
		}
	}
}
