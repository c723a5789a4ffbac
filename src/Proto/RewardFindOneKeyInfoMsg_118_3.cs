/*
 * Decodes message 118-3, whose body is only a list of PKeyValue entries read into costInfo; the
 * list is created empty at construction.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RewardFindOneKeyInfoMsg_118_3 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> costInfo = new List<PCustomDataType.PKeyValue>();
		
		public RewardFindOneKeyInfoMsg_118_3()
		{
		}
		
		/// <summary>
		/// 118*256 + 3 = 30211.
		/// </summary>
		public static int getCode()
		{
			return 30211;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.costInfo);
		}
	}
}
