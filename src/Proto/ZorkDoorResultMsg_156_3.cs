/*
 * Decodes message 156_3, whose body is only a list of PKeyValue reward pairs filled by readLoop.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZorkDoorResultMsg_156_3 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> rewards = new List<PCustomDataType.PKeyValue>();
		
		public ZorkDoorResultMsg_156_3()
		{
		}
		
		/// <summary>
		/// 156*256 + 3 = 39939.
		/// </summary>
		public static int getCode()
		{
			return 39939;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.rewards);
		}
	}
}
