/*
 * Declares no fields; read takes no bytes from the stream, so only id 12565 identifies it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonDamageRankMsg_49_21 : BaseProto
	{
		
		public TeamDungeonDamageRankMsg_49_21()
		{
		}
		
		/// <summary>
		/// 49*256 + 21 = 12565.
		/// </summary>
		public static int getCode()
		{
			return 12565;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
