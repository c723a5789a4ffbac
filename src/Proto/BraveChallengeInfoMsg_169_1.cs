/*
 * Decodes message 43265 as one list of PBraveChallenge entries, handed entirely to
 * PBraveChallenge.readLoop with the preallocated list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BraveChallengeInfoMsg_169_1 : BaseProto
	{
		public List<PCustomDataType.PBraveChallenge> list = new List<PCustomDataType.PBraveChallenge>();
		
		public BraveChallengeInfoMsg_169_1()
		{
		}
		
		/// <summary>
		/// 169*256 + 1 = 43265.
		/// </summary>
		public static int getCode()
		{
			return 43265;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PBraveChallenge.readLoop(msdata, this.list);
		}
	}
}
