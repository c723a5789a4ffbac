/*
 * Decodes message 14084, whose body is only a sequence of PKeyValue pairs that read hands to
 * PKeyValue.readLoop to fill info.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildWarLiveUpdateMsg_55_4 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> info = new List<PCustomDataType.PKeyValue>();
		
		public GuildWarLiveUpdateMsg_55_4()
		{
		}
		
		/// <summary>
		/// 55*256 + 4 = 14084.
		/// </summary>
		public static int getCode()
		{
			return 14084;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.info);
		}
	}
}
