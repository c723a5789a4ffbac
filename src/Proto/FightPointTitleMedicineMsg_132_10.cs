namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FightPointTitleMedicineMsg_132_10 : BaseProto
	{
		
		public FightPointTitleMedicineMsg_132_10()
		{
		}
		
		/// <summary>
		/// 132*256 + 10 = 33802.
		/// </summary>
		public static int getCode()
		{
			return 33802;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
