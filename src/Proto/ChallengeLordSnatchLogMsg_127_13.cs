/*
 * Decodes the challenge lord snatch logs as two back-to-back looped lists of the same entry type.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ChallengeLordSnatchLogMsg_127_13 : BaseProto
	{
		/// <summary>
		/// Raids the player made.
		/// </summary>
		public List<PCustomDataType.PChallengeLordSnatchLog> snatch = new List<PCustomDataType.PChallengeLordSnatchLog>();
		/// <summary>
		/// Raids made on the player.
		/// </summary>
		public List<PCustomDataType.PChallengeLordSnatchLog> beSnatched = new List<PCustomDataType.PChallengeLordSnatchLog>();
		
		public ChallengeLordSnatchLogMsg_127_13()
		{
		}
		
		/// <summary>
		/// 127*256 + 13 = 32525.
		/// </summary>
		public static int getCode()
		{
			return 32525;
		}

		public void read(MemoryStream msdata)
		{
			// Both lists use the same entry type, so only this order tells them apart: the first
			// loop fills snatch and the second fills beSnatched.
			PCustomDataType.PChallengeLordSnatchLog.readLoop(msdata, this.snatch);
			PCustomDataType.PChallengeLordSnatchLog.readLoop(msdata, this.beSnatched);
		}
	}
}
