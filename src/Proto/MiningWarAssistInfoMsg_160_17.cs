/*
 * Declares message 160/17 with no fields; its read takes nothing from the stream and leaves the
 * instance unchanged.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarAssistInfoMsg_160_17 : BaseProto
	{
		
		public MiningWarAssistInfoMsg_160_17()
		{
		}
		
		/// <summary>
		/// 160*256 + 17 = 40977.
		/// </summary>
		public static int getCode()
		{
			return 40977;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
