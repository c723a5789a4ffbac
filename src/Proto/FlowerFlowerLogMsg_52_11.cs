namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FlowerFlowerLogMsg_52_11 : BaseProto
	{
		
		public FlowerFlowerLogMsg_52_11()
		{
		}
		
		/// <summary>
		/// 52*256 + 11 = 13323.
		/// </summary>
		public static int getCode()
		{
			return 13323;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
