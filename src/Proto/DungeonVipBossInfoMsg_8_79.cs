/*
 * Decodes a run of PKeyValue pairs into list through PKeyValue.readLoop; read takes no other
 * field, and the list starts empty rather than null.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonVipBossInfoMsg_8_79 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		
		public DungeonVipBossInfoMsg_8_79()
		{
		}
		
		/// <summary>
		/// 8*256 + 79 = 2127.
		/// </summary>
		public static int getCode()
		{
			return 2127;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.list);
		}
	}
}
