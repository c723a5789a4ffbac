/*
 * Decodes message 21-24 as two PKeyValue lists laid out back to back, with devourList first and
 * cardList second.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetCardMsg_21_24 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> devourList = new List<PCustomDataType.PKeyValue>();
		public List<PCustomDataType.PKeyValue> cardList = new List<PCustomDataType.PKeyValue>();
		
		public PetCardMsg_21_24()
		{
		}
		
		/// <summary>
		/// 21*256 + 24 = 5400.
		/// </summary>
		public static int getCode()
		{
			return 5400;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.devourList);
			// cardList starts where readLoop finished devourList, so swapping these two calls
			// would put each list's entries into the other field.
			PCustomDataType.PKeyValue.readLoop(msdata, this.cardList);
		}
	}
}
