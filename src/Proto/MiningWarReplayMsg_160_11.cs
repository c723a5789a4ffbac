/*
 * Declares message 160/11 with no fields; read takes nothing from the stream and leaves the
 * instance unchanged.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarReplayMsg_160_11 : BaseProto
	{
		
		public MiningWarReplayMsg_160_11()
		{
		}
		
		/// <summary>
		/// 160*256 + 11 = 40971.
		/// </summary>
		public static int getCode()
		{
			return 40971;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
