/*
 * Carries no fields; read consumes nothing, so only the message id 12547 distinguishes it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonCancelMatchMsg_49_3 : BaseProto
	{
		
		public TeamDungeonCancelMatchMsg_49_3()
		{
		}
		
		/// <summary>
		/// 49*256 + 3 = 12547.
		/// </summary>
		public static int getCode()
		{
			return 12547;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
