/*
 * Decodes message 21-15, whose body is only a list of PKvt entries that readLoop reads into list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetHatchInfoMsg_21_15 : BaseProto
	{
		public List<PCustomDataType.PKvt> list = new List<PCustomDataType.PKvt>();
		
		public PetHatchInfoMsg_21_15()
		{
		}
		
		/// <summary>
		/// 21*256 + 15 = 5391.
		/// </summary>
		public static int getCode()
		{
			return 5391;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKvt.readLoop(msdata, this.list);
		}
	}
}
