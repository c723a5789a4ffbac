/*
 * Decodes message 21-26, whose body is only a PKeyValue list read into cardList, a list created
 * empty when the object is built.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetCardUpdateMsg_21_26 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> cardList = new List<PCustomDataType.PKeyValue>();
		
		public PetCardUpdateMsg_21_26()
		{
		}
		
		/// <summary>
		/// 21*256 + 26 = 5402.
		/// </summary>
		public static int getCode()
		{
			return 5402;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.cardList);
		}
	}
}
