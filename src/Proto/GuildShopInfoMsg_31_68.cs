/*
 * Decodes message 8004, whose body is only a sequence of PKeyValue pairs that read hands to
 * PKeyValue.readLoop to fill buyList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildShopInfoMsg_31_68 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> buyList = new List<PCustomDataType.PKeyValue>();
		
		public GuildShopInfoMsg_31_68()
		{
		}
		
		/// <summary>
		/// 31*256 + 68 = 8004.
		/// </summary>
		public static int getCode()
		{
			return 8004;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.buyList);
		}
	}
}
