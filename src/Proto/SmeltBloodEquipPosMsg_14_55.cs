namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The strengthen and awaken levels of every blood equipment slot, pushed by the server. Its
	/// command and field layout were chosen from its user: BloodMode.UpdateMsg_14_55 takes the list
	/// of PBloodEquipPos (u32 pos  u16 stren  u16 evolve) whole.
	/// </summary>
	public class SmeltBloodEquipPosMsg_14_55 : BaseProto
	{
		public List<PCustomDataType.PBloodEquipPos> list = new List<PCustomDataType.PBloodEquipPos>();
		
		public SmeltBloodEquipPosMsg_14_55()
		{
		}
		
		/// <summary>
		/// 14*256 + 55 = 3639.
		/// </summary>
		public static int getCode()
		{
			return 3639;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PBloodEquipPos.readLoop(msdata, this.list);
		}
	}
}
