namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FightPointTitleMedicineMsg_132_10 : BaseProto
	{
		/// <summary>
		/// key = medicine item id, val = times used
		/// </summary>
		public List<PCustomDataType.PKeyValue> medicineList = new List<PCustomDataType.PKeyValue>();
		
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
			PCustomDataType.PKeyValue.readLoop(msdata, this.medicineList);
		}
	}
}
