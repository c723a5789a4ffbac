/*
 * Decodes the challenge lord snatch list. Its whole body is one looped sequence of
 * PChallengeLordSnatch entries that readLoop reads into list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ChallengeLordSnatchListMsg_127_2 : BaseProto
	{
		public List<PCustomDataType.PChallengeLordSnatch> list = new List<PCustomDataType.PChallengeLordSnatch>();
		
		public ChallengeLordSnatchListMsg_127_2()
		{
		}
		
		/// <summary>
		/// 127*256 + 2 = 32514.
		/// </summary>
		public static int getCode()
		{
			return 32514;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PChallengeLordSnatch.readLoop(msdata, this.list);
		}
	}
}
