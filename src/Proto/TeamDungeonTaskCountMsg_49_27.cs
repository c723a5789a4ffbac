/*
 * Carries nothing: read is empty, so the stream is left exactly where it was when read began.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonTaskCountMsg_49_27 : BaseProto
	{
		
		public TeamDungeonTaskCountMsg_49_27()
		{
		}
		
		/// <summary>
		/// 49*256 + 27 = 12571.
		/// </summary>
		public static int getCode()
		{
			return 12571;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
