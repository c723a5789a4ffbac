namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The answer to asking the bloodline's exp exchange (Module_137.write_137_10). No message class
	/// for it came with the game: its layout was chosen from its user, BloodMode.UpdateExpExchangeInfo,
	/// which takes the list the exchange view shows a row for: the goods that give bloodline exp
	/// (key; 0 stands for the blood pill 900030) and the exp one gives (val).
	/// </summary>
	public class BloodExpInfoMsg_137_10 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		
		public BloodExpInfoMsg_137_10()
		{
		}
		
		/// <summary>
		/// 137*256 + 10 = 35082.
		/// </summary>
		public static int getCode()
		{
			return 35082;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.list);
		}
	}
}
