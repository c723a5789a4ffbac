/*
 * Decodes reply 23814 into two PMdMatchPlayer lists, left then right. Both are read back to back
 * with readLoop, so right begins where left ends.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MultiDuelMatchResultMsg_93_6 : BaseProto
	{
		public List<PCustomDataType.PMdMatchPlayer> left = new List<PCustomDataType.PMdMatchPlayer>();
		public List<PCustomDataType.PMdMatchPlayer> right = new List<PCustomDataType.PMdMatchPlayer>();
		
		public MultiDuelMatchResultMsg_93_6()
		{
		}
		
		/// <summary>
		/// 93*256 + 6 = 23814.
		/// </summary>
		public static int getCode()
		{
			return 23814;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMdMatchPlayer.readLoop(msdata, this.left);
			PCustomDataType.PMdMatchPlayer.readLoop(msdata, this.right);
		}
	}
}
