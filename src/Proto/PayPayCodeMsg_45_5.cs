/*
 * Decodes reply 11525 into two PKst lists, info1 then info2. Both are read back to back with
 * readLoop, so info2 begins where info1 ends.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayPayCodeMsg_45_5 : BaseProto
	{
		public List<PCustomDataType.PKst> info1 = new List<PCustomDataType.PKst>();
		public List<PCustomDataType.PKst> info2 = new List<PCustomDataType.PKst>();
		
		public PayPayCodeMsg_45_5()
		{
		}
		
		/// <summary>
		/// 45*256 + 5 = 11525.
		/// </summary>
		public static int getCode()
		{
			return 11525;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKst.readLoop(msdata, this.info1);
			PCustomDataType.PKst.readLoop(msdata, this.info2);
		}
	}
}
