/*
 * Has no fields; read leaves the stream position unchanged, and only message id 12555 identifies
 * it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonFirstKillerMsg_49_11 : BaseProto
	{
		
		public TeamDungeonFirstKillerMsg_49_11()
		{
		}
		
		/// <summary>
		/// 49*256 + 11 = 12555.
		/// </summary>
		public static int getCode()
		{
			return 12555;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
