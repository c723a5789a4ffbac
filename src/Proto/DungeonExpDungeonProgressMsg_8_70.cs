namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonExpDungeonProgressMsg_8_70 : BaseProto
	{
		
		public DungeonExpDungeonProgressMsg_8_70()
		{
		}
		
		/// <summary>
		/// 8*256 + 70 = 2118.
		/// </summary>
		public static int getCode()
		{
			return 2118;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
