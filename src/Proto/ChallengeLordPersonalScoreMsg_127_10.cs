/*
 * Describes a challenge lord personal score message with no payload. read takes nothing from the
 * stream, so only its code matters.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ChallengeLordPersonalScoreMsg_127_10 : BaseProto
	{
		
		public ChallengeLordPersonalScoreMsg_127_10()
		{
		}
		
		/// <summary>
		/// 127*256 + 10 = 32522.
		/// </summary>
		public static int getCode()
		{
			return 32522;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
