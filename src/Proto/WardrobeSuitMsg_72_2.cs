/*
 * Fills suitList by handing the stream to PWardrobeSuit.readLoop. read does not clear the list
 * before filling it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WardrobeSuitMsg_72_2 : BaseProto
	{
		public List<PCustomDataType.PWardrobeSuit> suitList = new List<PCustomDataType.PWardrobeSuit>();
		
		public WardrobeSuitMsg_72_2()
		{
		}
		
		/// <summary>
		/// 72*256 + 2 = 18434.
		/// </summary>
		public static int getCode()
		{
			return 18434;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PWardrobeSuit.readLoop(msdata, this.suitList);
		}
	}
}
