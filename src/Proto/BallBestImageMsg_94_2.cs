/*
 * Decodes message 24066 as a bool flag followed by a list of PKeyValue entries. The flag must be
 * read first because the list comes after it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BallBestImageMsg_94_2 : BaseProto
	{
		public bool isBest;
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		
		public BallBestImageMsg_94_2()
		{
		}
		
		/// <summary>
		/// 94*256 + 2 = 24066.
		/// </summary>
		public static int getCode()
		{
			return 24066;
		}

		public void read(MemoryStream msdata)
		{
			this.isBest = proto_util.readBool(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.list);
		}
	}
}
