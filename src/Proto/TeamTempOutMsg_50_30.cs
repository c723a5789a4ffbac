/*
 * Has no fields; read consumes no bytes, so id 12830 alone identifies the message.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamTempOutMsg_50_30 : BaseProto
	{
		
		public TeamTempOutMsg_50_30()
		{
		}
		
		/// <summary>
		/// 50*256 + 30 = 12830.
		/// </summary>
		public static int getCode()
		{
			return 12830;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
