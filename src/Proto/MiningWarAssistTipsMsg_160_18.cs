/*
 * Declares message 160/18 with no fields; its read takes nothing from the stream, the same as
 * 160/17.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarAssistTipsMsg_160_18 : BaseProto
	{
		
		public MiningWarAssistTipsMsg_160_18()
		{
		}
		
		/// <summary>
		/// 160*256 + 18 = 40978.
		/// </summary>
		public static int getCode()
		{
			return 40978;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
