/*
 * Decodes a message made of a boolean isUpdate flag followed by a list of PGrowFund entries. The
 * flag is read first, then PGrowFund.readLoop fills info from the rest of the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGrowFundInfoMsg_29_11 : BaseProto
	{
		public bool isUpdate;
		public List<PCustomDataType.PGrowFund> info = new List<PCustomDataType.PGrowFund>();
		
		public GiftGrowFundInfoMsg_29_11()
		{
		}
		
		/// <summary>
		/// 29*256 + 11 = 7435.
		/// </summary>
		public static int getCode()
		{
			return 7435;
		}

		public void read(MemoryStream msdata)
		{
			this.isUpdate = proto_util.readBool(msdata);
			PCustomDataType.PGrowFund.readLoop(msdata, this.info);
		}
	}
}
